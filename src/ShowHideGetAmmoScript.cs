/*
 * Slides the ammo pane in or out along its local x axis with iTween each time this button is
 * clicked. On every click it also slides the weapons selection pane out, so the weapons pane is
 * never left showing. Both panes are found by hierarchy path in Awake, which runs before OnEnable
 * subscribes the click handler.
 */
using UnityEngine;
using System.Collections;

public class ShowHideGetAmmoScript : MonoBehaviour {
	Transform getAmmoPane;
	Transform equipWeaponsPane;
	tk2dUIItem uiButtonItem;
	
	[HideInInspector] public bool isOnSlot = false;

	// Use this for initialization
	void Awake () {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		getAmmoPane = GameObject.Find("/Main Camera/HUDCamera/AmmoSelection").transform;
		equipWeaponsPane = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection").transform;
	}
	
	// Use this for initialization
	void Start () {
		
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
		// An x of -3.2 splits shown from hidden: a pane shown at -3.1 moves to -7.6, and a hidden
		// one at -7.6 moves back to -3.1. A pane resting exactly at -3.2 matches neither branch
		// and stays put.
		if(getAmmoPane.localPosition.x > -3.2f) {  //moveCoor + width
			Hashtable hash = new Hashtable();
			hash.Add("x", -7.6f);
			hash.Add("islocal", true);
			hash.Add("ignoretimescale", true);
			iTween.MoveTo(getAmmoPane.gameObject, hash);
		} else if(getAmmoPane.localPosition.x < -3.2f) {
			Hashtable hash = new Hashtable();
			hash.Add("x", -3.1f);
			hash.Add("islocal", true);
			hash.Add("ignoretimescale", true);
			iTween.MoveTo(getAmmoPane.gameObject, hash);
		}

		//if going to purchase or upgrade, weapons should go away
		if(equipWeaponsPane.localPosition.x > -3.2f){
			Hashtable hash2 = new Hashtable();
			hash2.Add("x", -7.6f);
			hash2.Add("islocal", true);
			hash2.Add("ignoretimescale", true);
			iTween.MoveTo(equipWeaponsPane.gameObject, hash2);
		}

		// The sound component is looked up on every click rather than cached.
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
		tk2dButtonSound.playSoundUp();
	}

	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
