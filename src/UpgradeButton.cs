/*
 * Drives one upgrade-shop button. It marks the button as locked, ready to buy, or owned from saved
 * unlock flags, and opens the shared upgrade dialog when clicked. Start, and later a broadcast
 * from the dialog, runs InitializeAllItems. That picks the Set*_Upgrades branch matching the
 * GameObject name and passes two flags to setUnlockConditions: whether the previous tier is bought
 * and whether this one is. That routine spawns or destroys child lock and upgrade icons, and
 * Update keeps the collider off while locked. Clicked records this button in static fields for the
 * dialog's OK handler, then fills the dialog through messages whose title, text and cost depend on
 * the name.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {

	public GameObject updateIconPrefab;
	public GameObject lockIconPrefab;

	public GameObject upgradeDialog;
	/// <summary>
	/// Image slot in the dialog that receives this button's own sprite each time the dialog opens.
	/// </summary>
	public SpriteRenderer iconSlotSprite;

	private tk2dUIItem uiButtonItem;
	/// <summary>
	/// True while the button is in the locked state; Update turns the collider off for it, so a
	/// locked button takes no clicks.
	/// </summary>
	private bool isLocked = false;
	/// <summary>
	/// Set once the upgrade icon has been spawned, so setReadyForUpgrade can skip repeat calls.
	/// </summary>
	private bool isReadyForUpgrade = false;

	/// <summary>
	/// Child icon instances; null means that mark was never spawned, and showUpgradedialog treats
	/// both being null as an owned item.
	/// </summary>
	private GameObject upgradeIconGO = null;
	private GameObject lockIconGO = null;

	/// <summary>
	/// Name of the last clicked button, shared by all buttons; UpgradeDialogOkCancel.setUpgrades
	/// reads it to decide which unlock to save.
	/// </summary>
	public static string selectedUpgradeItem = null;
	/// <summary>
	/// GameObject of the last clicked button, set together with the name.
	/// </summary>
	public static GameObject selectedItemGO = null;

	private tk2dUISoundItem tk2dButtonSound;

	/// <summary>
	/// Components are looked up in Awake so they exist before OnEnable subscribes to uiButtonItem's
	/// events.
	/// </summary>
	void Awake () {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
	}

	// Use this for initialization
	void Start () {
		// Runs once here; after each purchase the dialog's OK handler runs the same routine again
		// by broadcast.
		InitializeAllItems();
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the collider follows isLocked whichever method changed it.
		if (isLocked) {
			collider.enabled = false;
		}else{
			collider.enabled = true;
		}
	}

	/// <summary>
	/// Paired with the removal in OnDisable, so toggling the object never registers Clicked twice.
	/// </summary>
	void OnEnable () {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown () {
	}
	
	private void Clicked (tk2dUIItem clickedUIItem) {
		// Must be stored before the player can press OK, because setUpgrades maps this name to the
		// unlock it saves.
		selectedUpgradeItem = gameObject.name;
		selectedItemGO = this.gameObject;

		// Each branch pairs one button name with its title, description and cost in tech points.
		// Names are distinct across all groups, so at most one dialog call runs per click.
		if (gameObject.name.Equals("buttons_Gun1")) {
			showUpgradedialog ("MK22", 
			                   "Nicknamed the \"Hush Puppy\" because of its intended function of killing enemy watch dogs. Uses 9mm parabellum projectile and can be used with 9mm tranquilizer rounds.",
			                   1000);
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1")) {
			showUpgradedialog ("TRANQUILIZER FITTING", 
			                   "A 9mm tranquilizer rounds for MK22 fitted with silencer, capable of putting a target to sleep for a short time. Effective only by shooting on the head.",
			                   1500);
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet2")) {
			showUpgradedialog ("LASER/SILENCE FITTING", 
			                   "MK22 silencer and laser fitting with standard 9mm rounds. The laser improves accuracy by 15% and the silencer is a great tool for Stealth.",
			                   5000);
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1_UP1")) {
			showUpgradedialog ("TRANQUILIZER AMMO 10", 
			                   "An improvement in design allows a maximum ammo capacity for tranquilizer to 10. Due to fragility nature of these rounds you cannot carry more.",
			                   3000);
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1_UP2")) {
			showUpgradedialog ("TRANQUILIZER AMMO 15", 
			                   "A more effective storage allows a maximum ammo capacity for tranquilizer to 15. Due to fragility nature of these rounds you cannot carry more.",
			                   10000);
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet3")) {
			showUpgradedialog ("MK22 ENERGY SHOT", 
			                   "The standard 9mm round is charged with high power energy which increases damage equivalent to three 9mm rounds shot simultaneously. Saves ammo but requires energy from battery.",
			                   11000);
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1_UP3")) {
			showUpgradedialog ("TRANQUILIZER AMMO 22", 
			                   "A new double pocket storage allows a maximum ammo capacity for tranquilizer to 22. Due to fragility nature of these rounds you cannot carry more.",
			                   20000);
		}



		// Separate chains per item group; a name that matches here matches nothing in the other
		// groups.
		if (gameObject.name.Equals("buttons_Gun2")) {
			showUpgradedialog ("DESERT EAGLE", 
			                   "A powerful large-framed gas-operated semi-automatic pistol, a design normaly found on rifles. Uses .44 Magnum rounds and accurate at long range.",
			                   7000);
		} else if (gameObject.name.Equals("buttons_Gun2_UP1")) {
			showUpgradedialog ("AMMO 40", 
			                   "A pocket upgrade that enables you to carry a maximum of 40 Magnum rounds without creating too much noise while moving.",
			                   5000);
		} else if (gameObject.name.Equals("buttons_Gun2_Bullet1")) {
			showUpgradedialog ("TRIPLE SHOT", 
			                   "A spring fitting that allows the gun to shoot 3 bullets at almost the same time, but due to the fast recoil accuracy is decreased. Good for armored guards or machines.",
			                   9000);
		} else if (gameObject.name.Equals("buttons_Gun2_UP2")) {
			showUpgradedialog ("AMMO 60", 
			                   "A pocket upgrade that enables you to carry a maximum of 60 Magnum rounds without creating too much noise while moving.",
			                   5000);
		} else if (gameObject.name.Equals("buttons_Gun2_Bullet2")) {
            showUpgradedialog("ELECTRO SHOT",
                               "The .44 magnum round is charged with high density energy that expands on impact and creates an Electro Magnetic Pulse (EMP) capable of disabling Machines or Organics for a short period of time.",
                               16000);

		} else if (gameObject.name.Equals("buttons_Gun2_UP3")) {
			showUpgradedialog ("AMMO 90", 
			                   "Th ultimate upgrade that enables you to carry a maximum of 90 Magnum rounds without creating too much noise while moving.",
			                   12000);
		} else if (gameObject.name.Equals("buttons_Gun2_Bullet3")) {
			showUpgradedialog ("DEAGLE ENERGY SHOT", 
			                   "The .44 magnum round is charged with high power energy which increases damage equivalent to three .44 magnum rounds shot simultaneously. Saves ammo but requires energy from battery.",
			                   30000);
		}


		if (gameObject.name.Equals("buttons_Gun3")) {
			showUpgradedialog ("COMBAT SHOTGUN", 
			                   "A powerful manually operated pump-action loading type designed for military use. Uses a .78 shells with medium spread. This is leathal on short distances but useless on long range.",
			                   16000);
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet1")) {
			showUpgradedialog ("DOUBLE SHOT", 
			                   "A double barrel fitting enables to fire 2 shells at the same time. Good for heavily armored opponents but a waste of shell for some enimies.",
			                   4000);
		} else if (gameObject.name.Equals("buttons_Gun3_UP1")) {
			showUpgradedialog ("AMMO 36", 
			                   "A pocket upgrade that enables you to carry a maximum of 36 .78 shells without creating too much noise while moving.",
			                   4000);
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet2")) {
			showUpgradedialog ("WIDE SHOT", 
			                   "A new .78W shell with wider spread and 2x the pellets. Suitable for short range destruction.",
			                   16000);
		} else if (gameObject.name.Equals("buttons_Gun3_UP2")) {
			showUpgradedialog ("AMMO 68", 
			                   "A pocket upgrade that enables you to carry a maximum of 68 .78 shells without creating too much noise while moving.",
			                   9000);
		} else if (gameObject.name.Equals("buttons_Gun3_UP3")) {
			showUpgradedialog ("AMMO 86", 
			                   "The ultimate upgrade that enables you to carry a maximum of 86 .78 shells without creating too much noise while moving.",
			                   13000);
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet3")) {
			showUpgradedialog ("ENERGY SHOT", 
			                   "Each pellets of the .78 shell is charged with high power energy which increases damage equivalent to three .78 shotgun shell shot simultaneously. Saves ammo but requires energy from battery.",
			                   38000);
		}

		
		// Bomb, armor and gear entries follow the same pattern with larger costs, up to 500000 for
		// the last gear.
		if (gameObject.name.Equals("buttons_Bomb1")) {
			showUpgradedialog ("C3 TIMED BOMB", 
			                   "An explosive device with a timer set to explode within 30 sec. C-3 is very stable and cannot be detonated by a gunshot, however when you shoot the detonator device it will instantly explode. ",
			                   30100);
		} else if (gameObject.name.Equals("buttons_Bomb1_UP1")) {
			showUpgradedialog ("C3 CAPACITY 4", 
			                   "A more compact design allows you to carry a maximum of 4 explosives without the weight and bulk of the previous model.",
			                   60500);
		} else if (gameObject.name.Equals("buttons_Bomb1_UP2")) {
			showUpgradedialog ("C3 CAPACITY 8", 
			                   "The ultimate miniature design allows you to carry a maximum of 8 explosives without the weight and bulk of the previous model.",
			                   84200);
		} 

		if (gameObject.name.Equals("buttons_Armor1")) {
			showUpgradedialog ("HEAVY ARMOR", 
			                   "A Tactical Vest with ballistic plates that resists bullets and has 10 available slots. Great for light battles.",
			                   50000);
		} else if (gameObject.name.Equals("buttons_Armor2")) {
			showUpgradedialog ("BATTLE ARMOR", 
			                   "An Advance Battle suit with a Sphere Energy Shield that repels bullets when activated. This needs power and has 15 slots. Suitable for War.",
			                   100000);
		} else if (gameObject.name.Equals("buttons_Armor3")) {
			showUpgradedialog ("STEALTH CAMO", 
			                   "An Advance Sneaking suit that blends in its surroundings activated. This needs power and has 4 slots. The best for sneaking.",
			                   150000);
		} 

		if (gameObject.name.Equals("buttons_Gear1")) {
			showUpgradedialog ("SILENT RUN", 
			                   "When activated, a cushion of air is created in the sole of the boots thus silencing movement and adds speed. Combined with Stealth Camo and your virtualy undetectable.",
			                   250000);
		} else if (gameObject.name.Equals("buttons_Gear2")) {
			showUpgradedialog ("DRAGON HEAL", 
			                   "An experimental device added to the armor that injects stimulants and energy to accelerate healing. Useful on high allert level missions.",
			                   300000);
		} else if (gameObject.name.Equals("buttons_Gear3")) {
			showUpgradedialog ("ENEMY LOCATOR", 
			                   "Triangulates the position of enemies using an echo location device. Very useful for knowing enemy position and patrol routes.",
			                   500000);
		} 



		if (gameObject.name.Equals("buttons_Gun3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(3), GameDataScript.getUnlockedGun3Addons(1));
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(1), GameDataScript.getUnlockedGun3Addons(2));
		} else if (gameObject.name.Equals("buttons_Gun3_UP1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(2), GameDataScript.getUnlockedGun3Addons(3));
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(3), GameDataScript.getUnlockedGun3Addons(4));
		} else if (gameObject.name.Equals("buttons_Gun3_UP2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(4), GameDataScript.getUnlockedGun3Addons(5));
		} else if (gameObject.name.Equals("buttons_Gun3_UP3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(5), GameDataScript.getUnlockedGun3Addons(6));
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(6), GameDataScript.getUnlockedGun3Addons(7));
		}


		// The click sound plays whether or not a name matched.
		tk2dButtonSound.playSoundUp ();
	}
	
	/// <summary>
	/// Mirrors OnEnable so a disabled button leaves no handlers on the tk2dUIItem.
	/// </summary>
	void OnDisable () {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}


	/// <summary>
	/// Gun1 chain: the base gun passes true, so it is always ready, and each later tier needs the
	/// tier before it bought. Example: with addons 1 and 2 saved and 3 not, buttons_Gun1_Bullet2
	/// passes (true, false) and gets the upgrade icon.
	/// </summary>
	private void SetGun1_Upgrades(){
		if (gameObject.name.Equals("buttons_Gun1")) {
			setUnlockConditions(true, GameDataScript.getUnlockedGun1Addons(1));
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun1Addons(1), GameDataScript.getUnlockedGun1Addons(2));
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun1Addons(2), GameDataScript.getUnlockedGun1Addons(3));
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1_UP1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun1Addons(3), GameDataScript.getUnlockedGun1Addons(4));
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1_UP2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun1Addons(4), GameDataScript.getUnlockedGun1Addons(5));
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun1Addons(5), GameDataScript.getUnlockedGun1Addons(6));
		} else if (gameObject.name.Equals("buttons_Gun1_Bullet1_UP3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun1Addons(6), GameDataScript.getUnlockedGun1Addons(7));
		}
	}

	/// <summary>
	/// Gun2 becomes ready once Gun1 addon 2 is bought; after that each tier needs the previous Gun2
	/// addon, indexed 1 to 7.
	/// </summary>
	private void SetGun2_Upgrades(){
		if (gameObject.name.Equals("buttons_Gun2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun1Addons(2), GameDataScript.getUnlockedGun2Addons(1));
		} else if (gameObject.name.Equals("buttons_Gun2_UP1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(1), GameDataScript.getUnlockedGun2Addons(2));
		} else if (gameObject.name.Equals("buttons_Gun2_Bullet1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(2), GameDataScript.getUnlockedGun2Addons(3));
		} else if (gameObject.name.Equals("buttons_Gun2_UP2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(3), GameDataScript.getUnlockedGun2Addons(4));
		} else if (gameObject.name.Equals("buttons_Gun2_Bullet2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(4), GameDataScript.getUnlockedGun2Addons(5));
		} else if (gameObject.name.Equals("buttons_Gun2_UP3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(5), GameDataScript.getUnlockedGun2Addons(6));
		} else if (gameObject.name.Equals("buttons_Gun2_Bullet3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(6), GameDataScript.getUnlockedGun2Addons(7));
		}
	}


	/// <summary>
	/// Gun3 becomes ready after Gun2 addon 3, then follows the same one-step chain through Gun3
	/// addons 1 to 7.
	/// </summary>
	private void SetGun3_Upgrades(){
		if (gameObject.name.Equals("buttons_Gun3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun2Addons(3), GameDataScript.getUnlockedGun3Addons(1));
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(1), GameDataScript.getUnlockedGun3Addons(2));
		} else if (gameObject.name.Equals("buttons_Gun3_UP1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(2), GameDataScript.getUnlockedGun3Addons(3));
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(3), GameDataScript.getUnlockedGun3Addons(4));
		} else if (gameObject.name.Equals("buttons_Gun3_UP2")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(4), GameDataScript.getUnlockedGun3Addons(5));
		} else if (gameObject.name.Equals("buttons_Gun3_UP3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(5), GameDataScript.getUnlockedGun3Addons(6));
		} else if (gameObject.name.Equals("buttons_Gun3_Bullet3")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(6), GameDataScript.getUnlockedGun3Addons(7));
		}
	}

	/// <summary>
	/// The bomb line becomes ready after the first armor is bought.
	/// </summary>
	private void SetBomb_Upgrades(){
		if (gameObject.name.Equals("buttons_Bomb1")) {
			setUnlockConditions(GameDataScript.getUnlockedArmor(1), GameDataScript.getUnlockedBomb(1));
		} else if (gameObject.name.Equals("buttons_Bomb1_UP1")) {
			setUnlockConditions(GameDataScript.getUnlockedBomb(1), GameDataScript.getUnlockedBomb(2));
		} else if (gameObject.name.Equals("buttons_Bomb1_UP2")) {
			setUnlockConditions(GameDataScript.getUnlockedBomb(2), GameDataScript.getUnlockedBomb(3));
		} 
	}

	/// <summary>
	/// Armor becomes ready after Gun3 addon 1, then each armor needs the one before.
	/// </summary>
	private void SetArmor_Upgrades(){
		if (gameObject.name.Equals("buttons_Armor1")) {
			setUnlockConditions(GameDataScript.getUnlockedGun3Addons(1), GameDataScript.getUnlockedArmor(1));
		} else if (gameObject.name.Equals("buttons_Armor2")) {
			setUnlockConditions(GameDataScript.getUnlockedArmor(1), GameDataScript.getUnlockedArmor(2));
		} else if (gameObject.name.Equals("buttons_Armor3")) {
			setUnlockConditions(GameDataScript.getUnlockedArmor(2), GameDataScript.getUnlockedArmor(3));
		} 
	}

	/// <summary>
	/// Special gear becomes ready after the third armor.
	/// </summary>
	private void SetSpecialGear_Upgrades(){
		if (gameObject.name.Equals("buttons_Gear1")) {
			setUnlockConditions(GameDataScript.getUnlockedArmor(3), GameDataScript.getUnlockedSpecialGear(1));
		} else if (gameObject.name.Equals("buttons_Gear2")) {
			setUnlockConditions(GameDataScript.getUnlockedSpecialGear(1), GameDataScript.getUnlockedSpecialGear(2));
		} else if (gameObject.name.Equals("buttons_Gear3")) {
			setUnlockConditions(GameDataScript.getUnlockedSpecialGear(2), GameDataScript.getUnlockedSpecialGear(3));
		} 
	}

	/// <summary>
	/// Maps the two flags to a state, and isUnlock takes priority. A bought item loses its upgrade
	/// icon and is unlocked. Otherwise a ready item gets the upgrade icon and loses any lock icon,
	/// and with neither flag the button is locked. Example: (true, false) spawns the upgrade icon,
	/// and (false, false) spawns the lock icon.
	/// </summary>
	private void setUnlockConditions(bool isReadyUpgrade, bool isUnlock){


		if (isUnlock) {
			if(upgradeIconGO != null){
				Destroy(upgradeIconGO);
			}
			isLocked = false;
		}else if(isReadyUpgrade){
			// setReadyForUpgrade clears isLocked, so Update turns the collider back on once the
			// lock icon is gone.
			setReadyForUpgrade();
			if(lockIconGO != null){
				Destroy(lockIconGO);
			}
		}else if(isUnlock == false){
			setLocked();
		}
	}

	/// <summary>
	/// Spawns the icon at the button's position and parents it so it moves with the button. The
	/// flag guard keeps a single icon when initialisation runs again after a purchase.
	/// </summary>
	private void setReadyForUpgrade(){
		if(isReadyForUpgrade){
			return;
		}
		
		upgradeIconGO = Instantiate (updateIconPrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
		upgradeIconGO.transform.parent = gameObject.transform;

		isReadyForUpgrade = true;
		isLocked = false;
	}
	
	/// <summary>
	/// Same pattern for the lock icon; isLocked both guards against duplicates and, through Update,
	/// blocks clicks.
	/// </summary>
	private void setLocked(){
		if(isLocked){
			return;
		}
		
		lockIconGO = Instantiate (lockIconPrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
		lockIconGO.transform.parent = gameObject.transform;
		
		isLocked = true;
	}

	/// <summary>
	/// Opens the shared dialog for this item. It snaps the dialog to x=0, y=0 (keeping z), shrinks
	/// it to 0.3 and springs it to full size over 0.3 s. Ignoretimescale lets the tween run even
	/// when Time.timeScale is 0.
	/// </summary>
	private void showUpgradedialog(string title, string description, int cost){
		upgradeDialog.transform.localPosition = new Vector3 (0, 0, upgradeDialog.transform.localPosition.z);
		upgradeDialog.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);

		SpriteRenderer rend = gameObject.GetComponent<SpriteRenderer>();

		iconSlotSprite.sprite = rend.sprite;
		iTween.ScaleTo (upgradeDialog, iTween.Hash ("x", 1, "y", 1, "easetype", "spring", "time", 0.3f, "islocal", true, "ignoretimescale", true));
		// SendMessage reaches only components on the dialog object itself, while BroadcastMessage
		// also reaches its children. Every SetCost receiver in that hierarchy therefore gets the
		// cost, both for display and for the purchase check.
		upgradeDialog.SendMessage ("SetTitle", title);
		upgradeDialog.SendMessage ("SetDescription", description);
		upgradeDialog.BroadcastMessage ("SetCost", cost);

		// No mark at all means the item is already bought, so the dialog shows it as owned and the
		// OK button is greyed. This runs after SetCost, so the owned label replaces the cost text.
		if ((upgradeIconGO == null) && (lockIconGO == null)) {
			upgradeDialog.BroadcastMessage("DisableUpgradeButton");
		}else{
			upgradeDialog.BroadcastMessage("EnableUpgradeButton");
		}


	}

	/// <summary>
	/// Destroys whichever marks exist and leaves the state flags unchanged.
	/// </summary>
	private void removeAllMarks(){
		if(upgradeIconGO != null){
			Destroy(upgradeIconGO);
		}
		
		if(lockIconGO != null){
			Destroy(lockIconGO);
		}
	}

	/// <summary>
	/// Public so the OK handler can reach it by BroadcastMessage after a purchase. Each Set* method
	/// checks the name, so only the matching group acts on this button.
	/// </summary>
	public void InitializeAllItems () {
		SetGun1_Upgrades();
		SetGun2_Upgrades();
		SetGun3_Upgrades();
		SetBomb_Upgrades();
		SetArmor_Upgrades();
		SetSpecialGear_Upgrades();
	}
}
