/*
 * Pauses a mission under a controls help screen when it is played with on-screen controls and has
 * no clear time yet. With hardware keys enabled, or once the mission has a clear time above zero,
 * the object hides itself instead. ShowGameHud undoes both the pause and DisableGameHud.
 */
using UnityEngine;

public class ControlsHelpScript : MonoBehaviour {

	GameObject screenControls;

	// Use this for initialization
	void Awake () {
		screenControls = GameObject.Find("_GAME_STATE");
	}

	void Start () {

		if(KeyControls.isHardwareKeysEnabled)
		{
			gameObject.SetActive(false);
		}else{
			float fClearTime = GameDataScript.getMissionClearTime (GameDataScript.selectedChapterString, GameDataScript.selectedMissionString);
			if(fClearTime > 0)
			{
				gameObject.SetActive (false);
			}else{
				// Time scale stays at 0, freezing scaled time and physics, until ShowGameHud sets
				// it back to 1.
				Time.timeScale = 0;
				DisableGameHud();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DisableGameHud()
	{
		RpgCharacterControlScript controlScript = screenControls.GetComponent<RpgCharacterControlScript> ();
		GameDataScript.isControlFunctionsOff = true;
		controlScript.ctrl.DisableController ();
		controlScript.hideControls ();
	}

	public void ShowGameHud()
	{
		Time.timeScale = 1;
		RpgCharacterControlScript controlScript = screenControls.GetComponent<RpgCharacterControlScript> ();
		GameDataScript.isControlFunctionsOff = false;
		controlScript.ctrl.EnableController ();
		controlScript.showControls ();
	}


}
