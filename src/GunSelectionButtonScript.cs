/*
 * Switches the player model's gun through its GunSelectionScript when this button is clicked, the
 * gun chosen by the object's name; a name other than buttons_Gun1 to buttons_Gun3 does nothing.
 */
using UnityEngine;

public class GunSelectionButtonScript : MonoBehaviour {
	public tk2dUIItem uiButtonItem;
	public GameObject playerModel;

	GunSelectionScript gunSelection;

	// Use this for initialization
	void Start () {
	
		gunSelection = playerModel.GetComponent<GunSelectionScript> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Handlers are added on enable and removed in OnDisable, so they are never attached twice.
	/// </summary>
	void OnEnable()
	{
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown() {
	}
	
	private void Clicked(tk2dUIItem clickedUIItem)
	{
		if(name.Equals("buttons_Gun1"))
		{
			gunSelection.setGun1();
		}
		else if(name.Equals("buttons_Gun2"))
		{
			gunSelection.setGun2();
		}
		else if(name.Equals("buttons_Gun3"))
		{
			gunSelection.setGun3();
		}
	}
	
	void OnDisable()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
