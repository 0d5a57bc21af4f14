/*
 * Handles clicks on pause-menu tk2d buttons, told apart by object name. buttons_menu loads mission
 * select, restores time scale and audio, starts menu music if it is silent, and swaps the
 * rectangle ad for a banner. buttons_restart reloads the current level and hides the rectangle ad.
 * Handlers are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour {
	
	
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
		if(name.Equals("buttons_menu")){
			LoadingScreen loadingScreen	= loadingScreenObj.GetComponent<LoadingScreen>();
			loadingScreen.LoadNoScreen("MissionSelectScene");
			
			
			// Undoes the pause freeze so the loaded scene runs normally.
			Time.timeScale 		= 1f;
			AudioListener.pause	= false;
			
			if(!menuMusic.isPlaying){
				menuMusic.playMenuMusic();
			}
			GoogleAdmobAds.HideRectangleAd();
			GoogleAdmobAds.ShowBannerAd();
			
		}else if(name.Equals("buttons_restart")){
			LoadingScreen loadingScreen	= loadingScreenObj.GetComponent<LoadingScreen>();
			loadingScreen.Load(Application.loadedLevelName);
			
			Time.timeScale 		= 1f;
			AudioListener.pause	= false;
			GoogleAdmobAds.HideRectangleAd();
		}

	}

	
	
	void OnDisable () {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
