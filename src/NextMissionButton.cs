/*
 * Handles clicks on the tk2d button that leaves a mission result screen. Awake caches the button
 * item, the HUD loading screen and the menu music. OnEnable and OnDisable attach and detach the
 * handlers. A click on the object named NextButton either moves the chapter-complete dialog under
 * the HUD camera and fills it in, or loads mission select and restores time scale, audio and menu
 * music.
 */
using UnityEngine;

public class NextMissionButton : MonoBehaviour {
	
	
	tk2dUIItem uiButtonItem; 
	GameObject loadingScreenObj;
	MenuMusicScript menuMusic;

	
	void Awake () {
		uiButtonItem			= gameObject.GetComponent<tk2dUIItem>();
		loadingScreenObj 		= GameObject.Find("/HUDCamera/LoadingScreen");
		menuMusic				= GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	
	
	void OnEnable () {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
		
	}
	
	void ButtonDown () 
	{
		
		
	}
	
	void Clicked (tk2dUIItem clickedUIItem) 
	{
		if(name.Equals("NextButton")){
			if(MissionMonitor.showChapterCompleteDialog){

				GameObject result		= GameObject.Find("/HUDCamera/RESULTDialog");
				result.SetActive(false);

				GameObject gameObj = GameObject.Find("ChapterCompleteDialog");
		    	GameObject guiCam  = GameObject.Find("/HUDCamera");
		    	gameObj.transform.parent	= guiCam.transform;
	        	gameObj.transform.localPosition = Vector3.zero;
				ChapterCompleteDialog comp	= gameObj.GetComponent<ChapterCompleteDialog>();
				comp.UpdateInfo();
				
				// Cleared so the next click takes the scene-loading branch.
				MissionMonitor.showChapterCompleteDialog = false;
				
				
			}else{
				LoadingScreen loadingScreen	= loadingScreenObj.GetComponent<LoadingScreen>();
				loadingScreen.LoadNoScreen("MissionSelectScene");
				
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
				
				if(!menuMusic.isPlaying){
					menuMusic.playMenuMusic();
				}
				
			}
			
			
		}
		

	}

	
	
	void OnDisable () {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
	
    
}
