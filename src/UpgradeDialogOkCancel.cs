/*
 * Handles the dialog's OK and Cancel buttons, telling them apart by GameObject name. UpgradeButton
 * sends SetCost and enable or disable messages into the dialog. On OK, Clicked checks the player's
 * tech points against that cost, debits them, and saves the unlock chosen through
 * UpgradeButton.selectedUpgradeItem. It then hides the dialog and broadcasts refresh messages so
 * shop buttons recompute their marks; Cancel only hides the dialog.
 */
using UnityEngine;
using System.Collections;

public class UpgradeDialogOkCancel : MonoBehaviour {

	public GameObject upgradePane;
	public tk2dTextMesh techPointsText;
	public tk2dTextMesh costText;

	/// <summary>
	/// Dialog root found by absolute hierarchy path in Awake; if that object is renamed or moved,
	/// Find returns null.
	/// </summary>
	private GameObject upgradeDialogPane;

	private tk2dUIItem uiButtonItem;
	private tk2dUISoundItem tk2dButtonSound;
	/// <summary>
	/// Cost last received through SetCost; it stays 0 until a dialog has been opened.
	/// </summary>
	private int upgradeCost;

	void Awake () {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		upgradeDialogPane = GameObject.Find("/Main Camera/HUDCamera/UpgradeDialog");
		tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
	}
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Writes 0 to each listed unlock key, for example "UnlockedArmor_" + 1 gives UnlockedArmor_1,
	/// then flushes PlayerPrefs to disk.
	/// </summary>
	private void resetData () {
			PlayerPrefs.SetInt("UnlockedArmor_" + 1,0);
			PlayerPrefs.SetInt("UnlockedArmor_" + 2,0);
			PlayerPrefs.SetInt("UnlockedArmor_" + 3,0);
			
			PlayerPrefs.SetInt("UnlockedSpecialGear_" + 1,0);
			PlayerPrefs.SetInt("UnlockedSpecialGear_" + 2,0);
			PlayerPrefs.SetInt("UnlockedSpecialGear_" + 3,0);
			
			PlayerPrefs.SetInt("UnlockedGun1Addons_" + 1,0);
			PlayerPrefs.SetInt("UnlockedGun1Addons_" + 2,0);
			PlayerPrefs.SetInt("UnlockedGun1Addons_" + 3,0);
			PlayerPrefs.SetInt("UnlockedGun1Addons_" + 4,0);
			PlayerPrefs.SetInt("UnlockedGun1Addons_" + 5,0);
			PlayerPrefs.SetInt("UnlockedGun1Addons_" + 6,0);
			PlayerPrefs.SetInt("UnlockedGun1Addons_" + 7,0);
			
			PlayerPrefs.SetInt("UnlockedGun2Addons_" + 1,0);
			PlayerPrefs.SetInt("UnlockedGun2Addons_" + 2,0);
			PlayerPrefs.SetInt("UnlockedGun2Addons_" + 3,0);
			PlayerPrefs.SetInt("UnlockedGun2Addons_" + 4,0);
			PlayerPrefs.SetInt("UnlockedGun2Addons_" + 5,0);
			PlayerPrefs.SetInt("UnlockedGun2Addons_" + 6,0);
			PlayerPrefs.SetInt("UnlockedGun2Addons_" + 7,0);
			
			PlayerPrefs.SetInt("UnlockedGun3Addons_" + 1,0);
			PlayerPrefs.SetInt("UnlockedGun3Addons_" + 2,0);
			PlayerPrefs.SetInt("UnlockedGun3Addons_" + 3,0);
			PlayerPrefs.SetInt("UnlockedGun3Addons_" + 4,0);
			PlayerPrefs.SetInt("UnlockedGun3Addons_" + 5,0);
			PlayerPrefs.SetInt("UnlockedGun3Addons_" + 6,0);
			PlayerPrefs.SetInt("UnlockedGun3Addons_" + 7,0);
			
			PlayerPrefs.Save();
	}

	// Update is called once per frame
	void Update () {
		

	}

	/// <summary>
	/// Same subscribe and unsubscribe pairing as UpgradeButton.
	/// </summary>
	void OnEnable () {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown () {
	}
	
	private void Clicked (tk2dUIItem clickedUIItem) {
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
		// OK path. With too few points it plays the error sound and returns before debiting, so
		// nothing is saved and the normal click sound is skipped. Example: 4000 points against a
		// cost of 5000 fails, while 5000 against 5000 passes.
		if (gameObject.name.Equals("OKButton")) {

			int techPoints = GameDataScript.getRemainingTechPoints();
			if(techPoints < upgradeCost){
				tk2dButtonSound.playSoundError();
				return;
			}


			// Order matters: debit and save first, because the broadcasts below make buttons read
			// the new unlock flags.
			GameDataScript.debitTechPoints(upgradeCost);

			setUpgrades();
			hideDialog();

			GameObject hudCamera = GameObject.Find("/Main Camera/HUDCamera");
			hudCamera.BroadcastMessage("updateAmmoCounts");
			hudCamera.BroadcastMessage("updateTechPointsDisplay");

			// Reaches each UpgradeButton in the HUD camera's hierarchy, so the next tier in each
			// chain gains its upgrade icon.
			hudCamera.BroadcastMessage("InitializeAllItems");
			hudCamera.BroadcastMessage("InitializeArmors");

		}else if(gameObject.name.Equals("CancelButton")){
			hideDialog();
		}

		tk2dButtonSound.playSoundUp ();
	}

	/// <summary>
	/// Shrinks the dialog back to 0.3 with the same spring tween. After 0.2 s it moves the dialog
	/// to local (9, -6, -0.78); showUpgradedialog brings it back by resetting x and y.
	/// </summary>
	private void hideDialog(){
		iTween.ScaleTo (upgradeDialogPane, iTween.Hash ("x", 0.3f, "y", 0.3f, "easetype", "spring", "time", 0.3f, "islocal", true, "ignoretimescale", true));
		StartCoroutine(MoveOutsideView(0.2f));
	}
	
	void OnDisable () {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
	
	IEnumerator MoveOutsideView(float sec){
		yield return new WaitForSeconds (sec);
		upgradeDialogPane.transform.localPosition = new Vector3 (9, -6, -0.78f);
	}

	/// <summary>
	/// Only the OK button reacts. Greying it and turning off its collider stops a second purchase
	/// of an owned item, while Cancel ignores the message.
	/// </summary>
	public void DisableUpgradeButton(){
		if (gameObject.name.Equals("OKButton")) {
			renderer.material.color = Color.gray;
			collider.enabled = false;
		}
	}
	
	public void EnableUpgradeButton(){
		if (gameObject.name.Equals("OKButton")) {
			renderer.material.color = Color.white;
			collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Maps the selected name to the unlock index that UpgradeButton later reads as isUnlock, e.g.
	/// buttons_Gun1_Bullet2 saves Gun1 addon 3. Some buys also add ammo: 10 for Gun1, 4
	/// tranquilizer rounds for the first Gun1 addon, 8 for Gun2, 12 for Gun3 and one bomb. Needs a
	/// prior click to have set the name.
	/// </summary>
	private void setUpgrades(){
		string selectedUpgrade = UpgradeButton.selectedUpgradeItem;

		if (selectedUpgrade.Equals("buttons_Gun1")) {
			GameDataScript.setUnlockedGun1Addons(1);
			GameDataScript.addGUN1_TotalAmmo(10);
		} else if (selectedUpgrade.Equals("buttons_Gun1_Bullet1")) {
			GameDataScript.setUnlockedGun1Addons(2);
			GameDataScript.addGUN1_Tranq_TotalAmmo(4);
		} else if (selectedUpgrade.Equals("buttons_Gun1_Bullet2")) {
				GameDataScript.setUnlockedGun1Addons(3);
		} else if (selectedUpgrade.Equals("buttons_Gun1_Bullet1_UP1")) {
				GameDataScript.setUnlockedGun1Addons(4);
		} else if (selectedUpgrade.Equals("buttons_Gun1_Bullet1_UP2")) {
				GameDataScript.setUnlockedGun1Addons(5);
		} else if (selectedUpgrade.Equals("buttons_Gun1_Bullet3")) {
				GameDataScript.setUnlockedGun1Addons(6);
		} else if (selectedUpgrade.Equals("buttons_Gun1_Bullet1_UP3")) {
				GameDataScript.setUnlockedGun1Addons(7);
		}


		if (selectedUpgrade.Equals("buttons_Gun2")) {
			GameDataScript.setUnlockedGun2Addons(1);
			GameDataScript.addGUN2_TotalAmmo(8);
		} else if (selectedUpgrade.Equals("buttons_Gun2_UP1")) {
			GameDataScript.setUnlockedGun2Addons(2);
		} else if (selectedUpgrade.Equals("buttons_Gun2_Bullet1")) {
				GameDataScript.setUnlockedGun2Addons(3);
		} else if (selectedUpgrade.Equals("buttons_Gun2_UP2")) {
				GameDataScript.setUnlockedGun2Addons(4);
		} else if (selectedUpgrade.Equals("buttons_Gun2_Bullet2")) {
				GameDataScript.setUnlockedGun2Addons(5);
		} else if (selectedUpgrade.Equals("buttons_Gun2_UP3")) {
				GameDataScript.setUnlockedGun2Addons(6);
		} else if (selectedUpgrade.Equals("buttons_Gun2_Bullet3")) {
				GameDataScript.setUnlockedGun2Addons(7);
		}

		if (selectedUpgrade.Equals("buttons_Gun3")) {
			GameDataScript.setUnlockedGun3Addons(1);
			GameDataScript.addGUN3_TotalAmmo(12);
		} else if (selectedUpgrade.Equals("buttons_Gun3_Bullet1")) {
				GameDataScript.setUnlockedGun3Addons(2);
		} else if (selectedUpgrade.Equals("buttons_Gun3_UP1")) {
				GameDataScript.setUnlockedGun3Addons(3);
		} else if (selectedUpgrade.Equals("buttons_Gun3_Bullet2")) {
				GameDataScript.setUnlockedGun3Addons(4);
		} else if (selectedUpgrade.Equals("buttons_Gun3_UP2")) {
				GameDataScript.setUnlockedGun3Addons(5);
		} else if (selectedUpgrade.Equals("buttons_Gun3_UP3")) {
				GameDataScript.setUnlockedGun3Addons(6);
		} else if (selectedUpgrade.Equals("buttons_Gun3_Bullet3")) {
				GameDataScript.setUnlockedGun3Addons(7);
		}



		if (selectedUpgrade.Equals("buttons_Bomb1")) {
			GameDataScript.setUnlockedBomb(1);
			GameDataScript.addTotalBombs(1);
		} else if (selectedUpgrade.Equals("buttons_Bomb1_UP1")) {
				GameDataScript.setUnlockedBomb(2);
		} else if (selectedUpgrade.Equals("buttons_Bomb1_UP2")) {
				GameDataScript.setUnlockedBomb(3);
		} 

		if (selectedUpgrade.Equals("buttons_Armor1")) {
			GameDataScript.setUnlockArmor(1);
		} else if (selectedUpgrade.Equals("buttons_Armor2")) {
				GameDataScript.setUnlockArmor(2);
		} else if (selectedUpgrade.Equals("buttons_Armor3")) {
				GameDataScript.setUnlockArmor(3);
		} 

		if (selectedUpgrade.Equals("buttons_Gear1")) {
			GameDataScript.setUnlockedSpecialGear(1);
		} else if (selectedUpgrade.Equals("buttons_Gear2")) {
				GameDataScript.setUnlockedSpecialGear(2);
		} else if (selectedUpgrade.Equals("buttons_Gear3")) {
				GameDataScript.setUnlockedSpecialGear(3);
		} 


	}


	/// <summary>
	/// Stores the cost for the OK check and colours both labels red when the player cannot afford
	/// it, white otherwise.
	/// </summary>
	public void SetCost(int cost){
		upgradeCost = cost;
		int techPoints = GameDataScript.getRemainingTechPoints();
		if(techPoints < upgradeCost){
			techPointsText.color = Color.red;
			costText.color = Color.red;
		}else{
			techPointsText.color = Color.white;
			costText.color = Color.white;
		}

	}
}
