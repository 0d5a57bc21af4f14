/*
 * Sends the player one screen back when this tk2d button is clicked. It picks the target scene
 * from the current scene name, loads it through the loading screen and plays the button's release
 * sound.
 */
using UnityEngine;

public class SquareBackButton : MonoBehaviour {

	private tk2dUIItem uiButtonItem;

	public static bool isBackButton = false;
	private GameObject loadingScreenObj;
	
	void Awake () {
		uiButtonItem = this.gameObject.GetComponent<tk2dUIItem>();
		loadingScreenObj = GameObject.Find("/Main Camera/HUDCamera/LoadingScreen");
	}
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	void OnEnable() {
		// Handlers are added on enable and removed on disable, so re-enabling the button never
		// attaches them twice.
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	// Button Down Event: Called when button is pushed down on a finger down event
	void ButtonDown() {
	}
	
	void Clicked(tk2dUIItem clickedUIItem) {
		LoadingScreen loadingScreen = loadingScreenObj.GetComponent<LoadingScreen>();
		
		// The back button action is by screen
		if(Application.loadedLevelName.Equals("CharacterScene")) {
			loadingScreen.LoadNoScreen("MissionSelectScene");
		}
		else if(Application.loadedLevelName.Equals("MissionSelectScene")) {
			loadingScreen.LoadNoScreen("ChaptersScene");
		}
		else if(Application.loadedLevelName.Equals("ChaptersScene")) {
			// This static flag is left set for whatever reads it after MainScene loads, and
			// nothing here clears it.
			isBackButton = true;
			loadingScreen.LoadNoScreen("MainScene");
		}
		
		// play soundup
		tk2dUISoundItem soundScript = this.gameObject.GetComponent<tk2dUISoundItem>();
		soundScript.playSoundUp();
		
	}
	
	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
