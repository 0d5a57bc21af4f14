/*
 * Backs one mission panel in the selection list: it shows the lock and cleared states and holds
 * the panel's description until the panel is selected. It moves the single shared selection bubble
 * onto whichever panel is selected and writes that chapter and mission into GameDataScript. With
 * hardware keys enabled, selecting sets a shared scroll target that the panel numbered 1 eases the
 * list toward. The panel name must look like panel-Chapter-Mission_N, since the code splits it on
 * '-' and '_'.
 */
using UnityEngine;
using System.Collections;

public class missionPanelButton : MonoBehaviour {
	public GameObject lockImage;
	public GameObject circleImage;
	public GameObject checkImage;
	
	public tk2dTextMesh titleText;
	
	/// <summary>
	/// Scene path of the one selection bubble; setSelected finds it through this path and then
	/// rewrites the path to the bubble's new place under this panel.
	/// </summary>
	public static string selectionBubbleLocation = null;
	
	private GameObject selectionBubble;
	private tk2dUIItem uiButtonItem;
	private bool isLocked;
	private tk2dTextMesh descriptionText;
	private string descriptionString;
	private tk2dUIScrollableArea scrollArea;
	private float scrollValue;
	/// <summary>
	/// Shared by all panels: ScrollContainer writes it, and the first panel's Update follows it.
	/// </summary>
	public static float scrollValueLerp;
	/// <summary>
	/// Frames to wait before the first panel starts driving the scroll value, counted down once per
	/// Update.
	/// </summary>
	private int scrollWait = 190;
	
	void Awake () {
		uiButtonItem = this.gameObject.GetComponent<tk2dUIItem>();
		descriptionText = GameObject.Find("/Main Camera/HUDCamera/DesBackground/desText").GetComponent<tk2dTextMesh>();
	}
	
	void Start () {
		// scroll area access
		scrollArea = this.gameObject.transform.parent.transform.parent.GetComponent<tk2dUIScrollableArea>();
		scrollValueLerp = 0f;
	}
	
	void Update () {
		// only the first panel drives the list scrolling
		if(scrollWait == 0 && KeyControls.isHardwareKeysEnabled && int.Parse(this.name.Split(new char[]{'_'})[1]) == 1) {
			scrollArea.Value = Mathf.Lerp(scrollArea.Value, scrollValueLerp, Time.deltaTime*8);
		}
		if(scrollWait > 0) {
			scrollWait--;
		}
	}
	
	void OnEnable() {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	// Button Down Event: Called when button is pushed down on a finger down event
	void ButtonDown() {
	}
	
	void Clicked(tk2dUIItem clickedUIItem) {
		
		// looked not clickable
		if(isLocked) {
			tk2dUISoundItem soundScript = this.gameObject.GetComponent<tk2dUISoundItem>();
			soundScript.playSoundError();
		}
		else {
			// set no selection to previous selection
			setSelected(false);
			
			// play soundup
			tk2dUISoundItem soundScript = this.gameObject.GetComponent<tk2dUISoundItem>();
			soundScript.playSoundUp();
			
			// set selection awith this panel
			GameDataScript.selectedChapterString = this.name.Split(new char[]{'-'})[1];
			GameDataScript.selectedMissionString = this.name.Split(new char[]{'-'})[2];
			
			// add selection data
			GameDataScript.setLastSelectedMission(GameDataScript.selectedChapterString, GameDataScript.selectedMissionString);
		}
	}
	
	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
	
	public void setTitle(string title) {
		titleText.text = title;
	}
	public void setDescription(string description) {
		descriptionString = description;
	}
	public void setLock(bool slock) {
		isLocked = slock;
		
		if(slock == true) {
			lockImage.SetActive(true);
			// Locked panels are tinted grey, and unlocked ones are reset to white.
			renderer.material.color = Color.grey;
		}
		else {
			// default 
			lockImage.SetActive(false);
			renderer.material.color = Color.white;
		}
	}
	
	public void setChecked(bool check, Color color) {
		if(check) {
			checkImage.SetActive(true);
		}
		else {
			checkImage.SetActive(false);
		}
		
		// The tint is applied whether the check image is shown or hidden.
		checkImage.renderer.material.color = color;
	}
	
	// oder of things matter over here !!!!
	public void setSelected(bool isInitial) {
		// find selection bubble
		selectionBubble = GameObject.Find(selectionBubbleLocation);
		// The bubble must be found through the old path before it moves; the path is rewritten
		// only after reparenting, to the place where the bubble now sits.
		selectionBubble.transform.position = circleImage.transform.position;
		selectionBubble.transform.parent = circleImage.transform;
		// The scale is set after reparenting, so it is relative to the circle image.
		selectionBubble.transform.localScale = new Vector3(3,3,3);
		
		// set description texts
		if(isInitial) {
			// show description text on first instance
			descriptionText.text = descriptionString;
		}
		else {
			// shrink
			StartCoroutine(ScaleDescription(0.1f));
			
		}
		
		// add selection data
		GameDataScript.selectedChapterString = this.name.Split(new char[]{'-'})[1];
		GameDataScript.selectedMissionString = this.name.Split(new char[]{'-'})[2];
		GameDataScript.setLastSelectedMission(GameDataScript.selectedChapterString, GameDataScript.selectedMissionString);
		
		// set scroll area
		selectionBubbleLocation = "/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/" + this.name + "/Circle/selectionBubble";
		
		// scroll content
		ScrollContainer();

	}
	
	/// <summary>
	/// Sets the text, then snaps it to half size at a fixed position and tweens it back to full
	/// size over 0.3 seconds, ignoring timeScale.
	/// </summary>
	IEnumerator ScaleDescription(float sec) {
		yield return new WaitForSeconds(sec);
		
		descriptionText.text = descriptionString;

		descriptionText.transform.localPosition = new Vector3(0.24f,-0.16f,0);
		descriptionText.transform.localScale = new Vector3(.5f,.5f,1);
		iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x",1, "y",1, "easetype","easeOutExpo", "time",0.3f, "islocal",true, "ignoretimescale",true));
		
	}
		
	public void ScrollContainer() {
		if(KeyControls.isHardwareKeysEnabled) {
			KeyControls keyControls = this.gameObject.GetComponentInChildren<KeyControls>();
			// This runs only when hardware keys are on and a KeyControls sits under this panel.
			if(keyControls != null) {
				// calc scroll position range
				int panelCount = int.Parse(this.name.Split(new char[]{'_'})[1]);
				if(panelCount > 3) {
					scrollValue = 0.068f * (panelCount-3);
				}
				else {
					scrollValue = 0f;
				}
				
				// set ref scroll value
				scrollValueLerp = scrollValue;
			}
		}
	}
}
