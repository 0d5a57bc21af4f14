/*
 * Toggles pause and play from a tk2d UI button, choosing the action by object name. Pause hides
 * the HUD, the gear panel and the object found as _GAME_STATE. It also slides the pause panel in,
 * pauses the game data and audio, and shows a rectangle ad. Play reverses each of those steps.
 */
using System;
using UnityEngine;

public class GamePausePlayButton : MonoBehaviour
{
	public tk2dUIItem uiButtonItem;
	public GameObject topHud;
	public GameObject pausePanel;
	public GameObject gearsPanel;
	private GameObject controlFreak;

	public GamePausePlayButton ()
	{
	}
	
	void Awake ()
	{
		// Looked up by name once in Awake, and then used on every click.
		controlFreak = GameObject.Find ("_GAME_STATE");
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnEnable ()
	{
		// Handlers are added here and removed in OnDisable, so repeated enable cycles do not stack
		// duplicate subscriptions.
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	void ButtonDown ()
	{
	}
	
	void Clicked (tk2dUIItem clickedUIItem)
	{
		// The pause branch checks this object's name, while the play branch checks the button
		// item's name.
		if (this.name.Equals ("buttons_pause")) {
			topHud.gameObject.SetActive (false);
			gearsPanel.gameObject.SetActive (false);
			controlFreak.gameObject.SetActive (false);
			pausePanel.gameObject.SetActive (true);
			// ignoretimescale lets the tween keep running while the game is paused.
			iTween.MoveTo (pausePanel.gameObject, iTween.Hash ("x", 3.8, "islocal", true, "ignoretimescale", true));
			GameDataScript.gamePause ();
			AudioListener.pause = true;
			GoogleAdmobAds.ShowRectangleAd();
		} else if (uiButtonItem.name.Equals ("buttons_play")) {
			GameDataScript.gamePlay ();
			topHud.gameObject.SetActive (true);
			gearsPanel.gameObject.SetActive (true);
			controlFreak.gameObject.SetActive (true);
			// The gear panel is placed at x 1 first and then tweened to 0.
			gearsPanel.transform.localPosition = new Vector3 (1f,0,0.5f);
			iTween.MoveTo (pausePanel.gameObject, iTween.Hash ("x", 5, "islocal", true, "ignoretimescale", true));
			iTween.MoveTo (gearsPanel.gameObject, iTween.Hash ("x", 0, "islocal", true, "ignoretimescale", true));
			AudioListener.pause = false;
			GoogleAdmobAds.HideRectangleAd();
		}
	}
	
	void OnDisable ()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
	
}
