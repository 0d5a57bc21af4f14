using UnityEngine;

public class StartButtonScript : MonoBehaviour {

	tk2dUIItem uiButtonItem;
	GameObject loadingScreenObj;
	MenuMusicScript menuMusic;
	// Use this for initialization
	void Awake () {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		loadingScreenObj = GameObject.Find("/Main Camera/HUDCamera/LoadingScreen");
		menuMusic = GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>();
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
		// Only the object named "StartButton" reacts; the handler is a no-op on any other object.
		if(name.Equals("StartButton")) {
			//stop the lobby music
			if(menuMusic.isPlaying) {
				menuMusic.stopMenuMusic();
			}

			LoadingScreen loadingScreenScript = loadingScreenObj.GetComponent<LoadingScreen>();
			// Loading is started before the save, so the save happens while the mission scene
			// loads.
			loadingScreenScript.LoadSelectedMission();


			//add mission start sound
			menuMusic.playMissionStart();
			
			//preventing crash if game is closed forcfully during ads or any other screen
			//since mission clear will not be called, save info. should be saved here before to
			//prevent data loss
			GameDataScript.SavePlayerPrefsCommit();
		}
	}
	
	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
