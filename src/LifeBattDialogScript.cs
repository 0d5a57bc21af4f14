/*
 * Toggles the life and battery dialog under the HUD camera between local x 3 and 9 on each click,
 * then plays the button's up sound. The slide ignores time scale, so it also runs while the game
 * is paused.
 */
using UnityEngine;

public class LifeBattDialogScript : MonoBehaviour {

	Transform lifeBattPane;
	tk2dUIItem uiButtonItem;

	[HideInInspector]
	public bool isOnSlot;
	
	void Awake()
	{
		uiButtonItem = gameObject.GetComponent<tk2dUIItem> ();
		lifeBattPane = GameObject.Find ("/Main Camera/HUDCamera/LifeBattDialog").transform;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown() {
	}
	
	private void Clicked(tk2dUIItem clickedUIItem)
	{
		// Decides by the current x, even mid-slide: right of 4 moves it to 3, left of 4 moves it
		// to 9, and exactly 4 leaves it where it is.
		if(lifeBattPane.localPosition.x > 4)
		{
			iTween.MoveTo (lifeBattPane.gameObject, iTween.Hash ("x", 3, "islocal", true, "ignoretimescale", true));
		}else if(lifeBattPane.localPosition.x < 4)
		{
			iTween.MoveTo (lifeBattPane.gameObject, iTween.Hash ("x", 9, "islocal", true, "ignoretimescale", true));
		}
		
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem> ();
		tk2dButtonSound.playSoundUp ();
	}
	
	void OnDisable()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
