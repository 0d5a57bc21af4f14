/*
 * Closes the controls help screen: a click asks ControlsHelpScript to show the game HUD, then
 * deactivates the help object.
 */
using UnityEngine;

public class ButtonCloseControlsHelp : MonoBehaviour {

	private tk2dUIItem uiButtonItem;
	ControlsHelpScript controlsHelp;
	// Use this for initialization
	void Awake () {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		// GameObject.Find only finds active objects, so ControlsHelp must be active when this
		// button wakes.
		controlsHelp = GameObject.Find("ControlsHelp").GetComponent<ControlsHelpScript>();
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    void OnEnable() {
        uiButtonItem.OnDown += ButtonDown;
        uiButtonItem.OnClickUIItem += Clicked;
    }
 
    void ButtonDown() {
	}

    void Clicked( tk2dUIItem clickedUIItem ) {
		
		controlsHelp.ShowGameHud();
		// ShowGameHud runs before the help object is deactivated.
		controlsHelp.gameObject.SetActive(false);
		
	}

    void OnDisable() {
        uiButtonItem.OnDown -= ButtonDown;
        uiButtonItem.OnClickUIItem -= Clicked;
    }
}
