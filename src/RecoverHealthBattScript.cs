/*
 * Spends 1000 tech points to refill life (healButton) or battery (chargeButton) to its maximum,
 * chosen by the object's name. A refused purchase, when already full or short of points, plays the
 * error sound and returns. Otherwise the HUD camera is told to run InitLifeData and
 * updateTechPointsDisplay, so the bars and point counts redraw.
 */
using UnityEngine;

public class RecoverHealthBattScript : MonoBehaviour {
	tk2dUIItem uiButtonItem;

	[HideInInspector]
	public bool isOnSlot;
	
	void Awake()
	{
		uiButtonItem = gameObject.GetComponent<tk2dUIItem> ();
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
		int iTechPoints = GameDataScript.getRemainingTechPoints ();
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem> ();
		
		if(name.Equals("healButton"))
		{
			int currRemLife = GameDataScript.getRemainingLife ();
			int maxLife = GameDataScript.getMaxLife ();
			int cost = 1000;
			
			// The points are checked here before the debit, so the debit's own result is not
			// needed.
			if( currRemLife < maxLife && iTechPoints >= cost )
			{
				GameDataScript.debitTechPoints (cost);
				GameDataScript.setRemainingLife (GameDataScript.getMaxLife ());
				tk2dButtonSound.playSoundUp ();
				// Same stand animation that LifeDisplayScript plays when regenerated life passes
				// 50.
				GameDataScript.mainPlayer.BroadcastMessage("StandAngryAnim",1);
			}else{
				tk2dButtonSound.playSoundError ();
				return;
			}
		}else if(name.Equals("chargeButton"))
		{
			int currRemBattery = GameDataScript.getRemainingBattery ();
			int maxBattery = GameDataScript.getMaxBattery ();
			int cost = 1000;
			
			if( currRemBattery < maxBattery && iTechPoints >= cost)
			{
				GameDataScript.debitTechPoints (cost);
				GameDataScript.setRemainingBattery (GameDataScript.getMaxBattery ());
				tk2dButtonSound.playSoundUp ();
			}else{
				tk2dButtonSound.playSoundError ();
				return;
			}
		}
		
		// A name matching neither button skips both branches and still reaches this refresh, with
		// nothing spent.
		GameObject hudCam = GameObject.Find ("/Main Camera/HUDCamera");
		hudCam.BroadcastMessage ("InitLifeData");
		hudCam.BroadcastMessage ("updateTechPointsDisplay");
	}
	
	void OnDisable()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
