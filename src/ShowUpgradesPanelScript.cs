/*
 * Opens or closes the weapons upgrade pane vertically, either from its button click or once
 * automatically from Start. Before toggling, it slides the weapons selection pane and the ammo
 * pane out to local x -7.6 if either is showing. Start opens the panel only for the Training_4
 * mission while that mission has no recorded clear time. All three panes are found by hierarchy
 * path in Awake, which Unity runs before Start and OnEnable.
 */
using UnityEngine;
using System.Collections;

public class ShowUpgradesPanelScript : MonoBehaviour {
	Transform weaponsUpgradePane;
	Transform weaponsEquipPane;
	Transform ammoGetPane;
	tk2dUIItem uiButtonItem;
	
	[HideInInspector] public bool isOnSlot = false;
	
	// Use this for initialization
	void Awake () {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		weaponsUpgradePane = GameObject.Find("/Main Camera/HUDCamera/WeaponsUpgrades").transform;
		ammoGetPane = GameObject.Find("/Main Camera/HUDCamera/AmmoSelection").transform;
		weaponsEquipPane = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection").transform;
	}
	
	// Use this for initialization
	void Start () {
		if(GameDataScript.selectedMissionString.Equals("Training_4")){
			float clearTime = GameDataScript.getMissionClearTime(GameDataScript.selectedChapterString
			                                                     , GameDataScript.selectedMissionString);
			if(clearTime == 0){	//if not accessed before
				showHideUpgradePanel();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable() {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown() {
	}
	
	private void Clicked(tk2dUIItem clickedUIItem) {
		showHideUpgradePanel();
	}
	
	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
	
	private void showHideUpgradePanel(){
		//if going to purchase or upgrade, weapons should go away
		if(weaponsEquipPane.localPosition.x > -3.2f){
			Hashtable hash2 = new Hashtable();
			hash2.Add("x", -7.6f);
			hash2.Add("islocal", true);
			hash2.Add("ignoretimescale", true);
			iTween.MoveTo(weaponsEquipPane.gameObject, hash2);
		}
		
		if(ammoGetPane.localPosition.x > -3.2f){
			Hashtable hash3 = new Hashtable();
			hash3.Add("x", -7.6f);
			hash3.Add("islocal", true);
			hash3.Add("ignoretimescale", true);
			iTween.MoveTo(ammoGetPane.gameObject, hash3);
		}
		
		// The test reads the pane's world y, while the targets are local positions. Below -2 the
		// pane counts as closed and rises to local y 0; otherwise it drops to local y -6.
		if(weaponsUpgradePane.position.y < -2.0f) {
			Hashtable hash = new Hashtable();
			hash.Add("y", 0);
			hash.Add("islocal", true);
			hash.Add("ignoretimescale", true);
			iTween.MoveTo(weaponsUpgradePane.gameObject, hash);
		} else {
			Hashtable hash = new Hashtable();
			hash.Add("y", -6);
			hash.Add("islocal", true);
			hash.Add("ignoretimescale", true);
			iTween.MoveTo(weaponsUpgradePane.gameObject, hash);
		}
		
		
		// The click sound plays on every toggle, including the automatic one from Start.
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
		tk2dButtonSound.playSoundUp();
	}
}
