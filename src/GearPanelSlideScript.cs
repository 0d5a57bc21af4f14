/*
 * Slides a gear panel open or closed when its tk2d button is clicked, using the panel's local x to
 * tell which state it is in. Opening from the bullet, armor or gear button switches that equipment
 * off on GameDataScript and shows gearOff. It also resets the player's matching selection
 * component.
 */
using System;
using UnityEngine;

public class GearPanelSlideScript : MonoBehaviour
{
	public tk2dUIItem uiButtonItem;
	public GameObject gearPanel;
	public GameObject gearOff;

	public GearPanelSlideScript ()
	{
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
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	void ButtonDown()
	{
	}

	void Clicked (tk2dUIItem clickedUIItem)
	{
		// An x above 4.5 counts as closed and tweens to 3.7, while an x below 3.9 counts as open
		// and tweens to 4.95. A click while x lies between those two values, such as in mid-tween,
		// does nothing.
		if (gearPanel.transform.localPosition.x > 4.5f) {
			iTween.MoveTo (gearPanel.gameObject, iTween.Hash ("x", 3.7f, "islocal", true, "ignoretimescale", true));
			if (this.name.Equals ("buttonSlideGun")) {
			} else if (this.name.Equals ("buttonSlideBullet")) {
				// All three gun settings are switched off before the first gun is restored as the
				// default.
				GameDataScript.gun1bulletSetting.setOff();
				GameDataScript.gun2bulletSetting.setOff();
				GameDataScript.gun3bulletSetting.setOff();
				gearOff.SetActive (true);
				GunSelectionScript gunSelectionRef = GameDataScript.mainPlayer.GetComponent<GunSelectionScript> ();
				gunSelectionRef.setGun1_Accessory(); // Setting 1st gun as primary for default
			} else if (this.name.Equals ("buttonSlideArmor")) {
				GameDataScript.armorSetting.setOff();
				gearOff.SetActive (true);
				ArmorSelectionScript armorSelectionRef = GameDataScript.mainPlayer.GetComponent<ArmorSelectionScript> ();
				armorSelectionRef.armorActivate(false);
			} else if (this.name.Equals ("buttonSlideGear")) {
				GameDataScript.gearSetting.setOff();
				gearOff.SetActive (true);
				SGearSelectionScript sGearSelectionRef = GameDataScript.mainPlayer.GetComponent<SGearSelectionScript> ();
				sGearSelectionRef.gearActivate(false);
			}
		} else if (gearPanel.transform.localPosition.x < 3.9f) {
			iTween.MoveTo (gearPanel.gameObject, iTween.Hash ("x", 4.95f, "islocal", true, "ignoretimescale", true));
		}
	}
	
	void OnDisable ()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
