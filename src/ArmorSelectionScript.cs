using UnityEngine;
using System.Collections;

/// <summary>
/// The player's armour. setArmor0 to setArmor3 put on the base armour, the heavy vest, the battle
/// suit or the stealth camo, with its power on, or take it off; armorActivate turns the worn
/// armour's power on and off: the battle suit's sphere shield, which takes the bullets, and the
/// camo's stealth. In a mission, powered armour drains the battery and goes off when it is empty.
/// The saved base armour is worn from the start, its power off.
/// </summary>
public class ArmorSelectionScript : MonoBehaviour {

	// A separate object that follows the player and swallows bullet hits while it is up.
	public GameObject sphereShield;

	private int selectedArmor = 0;
	private bool isArmorActive = false;

	private PlayerTexturesScript playerTextures;
	private PlayerBatteryGuageScript playerBattery;
	private LifeScript playerLife;

	void Awake () {
		playerTextures = GetComponentInChildren<PlayerTexturesScript>();
		playerBattery = GetComponent<PlayerBatteryGuageScript>();
		playerLife = GetComponent<LifeScript>();
	}

	void Start () {
		sphereShield.SetActive(false);
		// After the attire's own Start, which puts on the base attire.
		StartCoroutine(WearSavedArmor(0.2f));
	}

	IEnumerator WearSavedArmor(float delay){
		yield return new WaitForSeconds(delay);
		int savedArmor = GameDataScript.getSelectedBaseArmor();
		if(savedArmor == 1){
			setArmor1(true);
		}else if(savedArmor == 2){
			setArmor2(true);
		}else if(savedArmor == 3){
			setArmor3(true);
		}
		armorActivate(false);
	}

	void FixedUpdate () {
		if(!isArmorActive || Application.loadedLevelName.Equals("CharacterScene")){
			return;
		}

		if(playerBattery.isDischarged || playerLife.isDead){
			armorActivate(false);
			GameDataScript.armorSetting.isOn = false;
		}else{
			playerBattery.DischargeBatt(selectedArmor == 2 ? PlayerBatteryGuageScript.DISCHARGE_SPHEREARMOR
			                            : PlayerBatteryGuageScript.DISCHARGE_STEALTHCAMO);
		}
	}

	void LateUpdate () {
		if(sphereShield.activeSelf){
			sphereShield.transform.position = transform.position + Vector3.up;
		}
	}

	public void setArmor0(){
		selectedArmor = 0;
		playerTextures.setRedAtttire();
	}

	public void setArmor1(bool set){
		if(set){
			selectedArmor = 1;
			playerTextures.setRedVestAtttire();
		}
	}

	public void setArmor2(bool set){
		if(set){
			selectedArmor = 2;
			playerTextures.setDragonAtttire();
			armorActivate(true);
		}else if(selectedArmor == 2){
			armorActivate(false);
		}
	}

	public void setArmor3(bool set){
		if(set){
			selectedArmor = 3;
			playerTextures.setCamoAtttire();
			armorActivate(true);
		}else if(selectedArmor == 3){
			armorActivate(false);
		}
	}

	/// <summary>Only the battle suit and the stealth camo have power to turn on.</summary>
	public void armorActivate(bool set){
		isArmorActive = set && (selectedArmor == 2 || selectedArmor == 3);

		sphereShield.SetActive(isArmorActive && selectedArmor == 2);

		bool isStealthOn = isArmorActive && selectedArmor == 3;
		if(isStealthOn){
			playerTextures.setStealthON();
		}else if(playerLife.isStealth){
			playerTextures.setStealthOFF();
		}
		playerLife.isStealth = isStealthOn;
	}
}
