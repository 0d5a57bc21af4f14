/*
 * Slides the weapons selection pane to local x -7.6 when this button is clicked and plays the
 * button's up sound; the pane is found by its path under the HUD camera. printList logs the
 * selected slot items joined with " - ".
 */
using UnityEngine;

public class HideWeaponsPanel : MonoBehaviour {
	Transform weaponsSelectionPane;
	tk2dUIItem uiButtonItem;

	[HideInInspector]
	public bool isOnSlot;

	void Awake()
	{
		uiButtonItem = gameObject.GetComponent<tk2dUIItem> ();
		weaponsSelectionPane = GameObject.Find ("/Main Camera/HUDCamera/WeaponsSelection").transform;
	}

	// Use this for initialization
	void Start () {
		weaponsSelectionPane = GameObject.Find ("/Main Camera/HUDCamera/WeaponsSelection").transform;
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

		// The pane only moves while its local x, the one the move sets, is right of -3.2.
		if(weaponsSelectionPane.localPosition.x > -3.2)
		{
			// ignoretimescale lets the slide play while the game is paused with Time.timeScale at
			// 0.
			iTween.MoveTo(weaponsSelectionPane.gameObject, iTween.Hash("x",-7.6,"islocal",true,"ignoretimescale",true));
		}

		// The sound plays on every click, even when the pane has already slid away.
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem> ();
		tk2dButtonSound.playSoundUp ();

	}

	void OnDisable()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}

	void printList()
	{
		string itemString = string.Empty;
		int i = 0;
		foreach( string itemStr in GameDataScript.selected_SlotItemsList)
		{
			itemString = itemString + itemStr + " - ";
			i++;
		}
		Debug.Log ("LIST: " + itemString);
	}
}
