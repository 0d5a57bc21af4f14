/*
 * Handles the Next button on the chapter screen. A click on the object named NextButton plays the
 * click sound and starts the press effect. One second later it loads MissionSelectScene through
 * LoadingScreen without showing a loading screen. Both helper objects are found by path in Awake,
 * so they must exist when this object wakes.
 */
using UnityEngine;
using System.Collections;

public class ChaptersNextButton : MonoBehaviour {
	private tk2dUIItem uiButtonItem;
	private GameObject loadingScreenObj;
	
	//With effects
	private ChaptersSceneEffects chaptersSceneEffects;

	void Awake(){
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		loadingScreenObj = GameObject.Find("/Main Camera/HUDCamera/LoadingScreen");
		chaptersSceneEffects = GameObject.Find("/Main Camera/HUDCamera").GetComponent<ChaptersSceneEffects>();
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable(){
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	void ButtonDown(){
	}
	
	void Clicked(tk2dUIItem clickedUIItem){
		// Clicks on an object with any other name do nothing, and each click on NextButton starts
		// its own delayed load.
		if(name.Equals("NextButton")){
			tk2dUISoundItem uiSoundItem = gameObject.GetComponent<tk2dUISoundItem>();
			uiSoundItem.playSoundUp();
			
			chaptersSceneEffects.ActionPressEffect();
			
			StartCoroutine(ActionStart(1f));
		}
	}
	
	void OnDisable(){
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
	
	IEnumerator ActionStart(float delay){
		// The press effect plays during this one-second wait before the scene changes.
		yield return new WaitForSeconds(delay);
		
		LoadingScreen loading = loadingScreenObj.GetComponent<LoadingScreen>();
		
		//With no animation at all
		loading.LoadNoScreen("MissionSelectScene");
	}
}
