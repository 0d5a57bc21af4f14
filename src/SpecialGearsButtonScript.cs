/*
 * Switches the player model's gun when one of the gun buttons is clicked, picking the setter from
 * this object's name; any other name does nothing.
 */
using UnityEngine;

public class SpecialGearsButtonScript : MonoBehaviour {
	public tk2dUIItem uiButtonItem;
	public GameObject playerModel;
	GunSelectionScript gunSelection;
	// Use this for initialization
	void Start () {
		// uiButtonItem comes from the inspector, and gunSelection must be set here before the
		// first click reaches Clicked.
		gunSelection = playerModel.GetComponent<GunSelectionScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable() {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown() {
	}
	private void Clicked(tk2dUIItem clickedUIItem) {

		if(name.Equals("buttons_Gun1")) {//sniper
			gunSelection.setGun1();
		} else if(name.Equals("buttons_Gun2")) {//revolver
			gunSelection.setGun2();
		} else if(name.Equals("buttons_Gun3")) { //m40a1
			gunSelection.setGun3();
		}
	}
	
	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
