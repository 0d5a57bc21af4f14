/*
 * Each armor button on the gear screen runs this script, and its GameObject name ("buttons_Armor0"
 * to "buttons_Armor3") sets which armor index it handles. On Start, only the button whose name
 * matches the saved base armor moves the selection arrow under itself, opens that armor's slot
 * count and rebuilds its saved slot items. On click, the same steps run for the clicked button's
 * index, and the click also switches the player's armor and updates the life display. Slot
 * contents are rebuilt by cloning source weapon buttons, found by scene path, into slot objects,
 * and any source button in use is greyed. A locked armor shows the locked text, turns every slot
 * red and disables the start button. State is shared through static GameDataScript fields such as
 * selectedArmorIndex, selectedAvailableSlot and selected_SlotItemsList.
 */
using UnityEngine;
using System.Collections;

public class BaseGearButtonScript : MonoBehaviour {

	public GameObject startButton;
	public Transform selectionArrow;
	public tk2dTextMesh armorText;
	public tk2dTextMesh availableSlot;
	public tk2dTextMesh lockedText;
	
	/// <summary>
	/// Fifteen slot objects in order: enableSlots makes the first num of them white and clickable,
	/// and the rest red with their colliders off.
	/// </summary>
	public Transform slot1;
	public Transform slot2;
	public Transform slot3;
	public Transform slot4;
	public Transform slot5;
	public Transform slot6;
	public Transform slot7;
	public Transform slot8;
	public Transform slot9;
	public Transform slot10;
	public Transform slot11;
	public Transform slot12;
	public Transform slot13;
	public Transform slot14;
	public Transform slot15;
	
	/// <summary>
	/// Receives the clicked armor index through setArmorNum on each click.
	/// </summary>
	public LifeDisplayScript lifeDisplay;
	
	/// <summary>
	/// Fetched from GameDataScript.mainPlayer in Start, so it is null before Start. Clicked,
	/// disableAllArmor and both delay coroutines depend on it.
	/// </summary>
	private ArmorSelectionScript armorSelection;
	private tk2dUIItem uiButtonItem;
	private tk2dUISoundItem tk2dButtonSound;

	// Use this for initialization
	void Awake () {
		// Looked up in Awake because OnEnable subscribes to uiButtonItem's events, and Unity runs
		// OnEnable after Awake but before Start.
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
	}
	
	void Start () {
		armorSelection = GameDataScript.mainPlayer.GetComponent<ArmorSelectionScript>();
		// Hidden before InitializeArmors, which shows it again only if the saved armor is locked.
		lockedText.gameObject.SetActive(false);
		
		InitializeArmors();
	}
	
	/// <summary>
	/// Waits delay seconds of scaled game time, then turns on armor 2 on the player.
	/// InitializeArmors calls it with 0.2 s.
	/// </summary>
	IEnumerator SetArmor2Delay (float delay) {
		yield return new WaitForSeconds(delay);
		armorSelection.setArmor2(true);
	}
	
	/// <summary>
	/// Same as SetArmor2Delay, but for armor 3.
	/// </summary>
	IEnumerator SetArmor3Delay (float delay) {
		yield return new WaitForSeconds(delay);
		armorSelection.setArmor3(true);
	}
	
	public void InitializeArmors () {
		// The saved base armor is also copied into selectedArmorIndex, so other scripts can read
		// the current index.
		int selectedBaseArmor = GameDataScript.getSelectedBaseArmor();
		GameDataScript.selectedArmorIndex = selectedBaseArmor;
		
		// At most one branch runs, and only on the button whose name matches the saved index.
		// Other buttons skip straight to the armor text. Armor 0 has no unlock check, so its start
		// button is always enabled.
		if (selectedBaseArmor == 0 && name.Equals("buttons_Armor0")) {
			// The arrow sits 0.4 units below the button's world position; for example, a button at
			// y = 1.0 puts the arrow at y = 0.6.
			selectionArrow.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
			setAvailableSlots(0);
			setArmorItemsData(0);
			setStartButton(true);
		} else if (selectedBaseArmor == 1 && name.Equals("buttons_Armor1")) {
			selectionArrow.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
			setAvailableSlots(1);
			setArmorItemsData(1);
			if (GameDataScript.getUnlockedArmor(1) == true) {
				lockedText.gameObject.SetActive(false);
				setStartButton(true);
			} else {
				lockedText.gameObject.SetActive(true);
				// Runs after setArmorItemsData, so the saved items stay placed, but every slot is
				// red and takes no input.
				disableAllSlots();
				setStartButton(false);
			}
		} else if (selectedBaseArmor == 2 && name.Equals("buttons_Armor2")) {
			selectionArrow.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
			// Only the armor 2 and armor 3 branches schedule the player's armor here; the armor 0
			// and armor 1 branches leave armorSelection untouched.
			StartCoroutine(SetArmor2Delay(0.2f));
			setAvailableSlots(2);
			setArmorItemsData(2);
			if (GameDataScript.getUnlockedArmor(2) == true) {
				lockedText.gameObject.SetActive(false);
				setStartButton(true);
			} else {
				lockedText.gameObject.SetActive(true);
				disableAllSlots();
				setStartButton(false);
			}
		} else if (selectedBaseArmor == 3 && name.Equals("buttons_Armor3")) {
			selectionArrow.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
			StartCoroutine(SetArmor3Delay(0.2f));
			setAvailableSlots(3);
			setArmorItemsData(3);
			if (GameDataScript.getUnlockedArmor(3) == true) {
				lockedText.gameObject.SetActive(false);
				setStartButton(true);
			} else {
				lockedText.gameObject.SetActive(true);
				disableAllSlots();
				setStartButton(false);
			}
		}
		
		// Every button instance runs this line whatever its name, writing the saved armor's name
		// in upper case.
		armorText.text = GameDataScript.getArmorName(selectedBaseArmor).ToUpper();
		
		// Only the Armor0 button sends InitLifeData to every script under HUDCamera, so the other
		// armor buttons don't repeat it.
		if (name.Equals("buttons_Armor0") == true) {
			GameObject hudCamera = GameObject.Find("/Main Camera/HUDCamera");
			hudCamera.BroadcastMessage("InitLifeData");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    /// <summary>
    /// OnDisable removes these same handlers, so disabling and re-enabling the button never
    /// subscribes them twice.
    /// </summary>
    void OnEnable() {
        uiButtonItem.OnDown += ButtonDown;
        uiButtonItem.OnClickUIItem += Clicked;
    }
 
    void ButtonDown() {
	}

    void Clicked( tk2dUIItem clickedUIItem ) {
		// Every source button is made white and unmarked first, so setArmorItemsData can then grey
		// only the items of the newly chosen armor.
		resetAllSourceButtons();
		
		if (name.Equals("buttons_Armor0")) {
			// Armor 0 has no lock, so it is saved as the base armor right away. For armors 1 to 3,
			// the choice is saved only when unlocked.
			disableAllArmor();
			GameDataScript.setSelectedBaseArmor(0);
			armorText.text = GameDataScript.getArmorName(0).ToUpper();
			setAvailableSlots(0);
			setArmorItemsData(0);
			lifeDisplay.setArmorNum(0);
			lockedText.gameObject.SetActive(false);
			setStartButton(true);
		} else if (name.Equals("buttons_Armor1")) {
			disableAllArmor();
			// The player's armor is switched even when the armor is locked, so a locked armor is
			// still shown. The saved base armor then stays as it was.
			armorSelection.setArmor1(true);
			armorText.text = GameDataScript.getArmorName(1).ToUpper();
			setAvailableSlots(1);
			setArmorItemsData(1);
			lifeDisplay.setArmorNum(1);
			if (GameDataScript.getUnlockedArmor(1) == true) {
				lockedText.gameObject.SetActive(false);
				setStartButton(true);
				GameDataScript.setSelectedBaseArmor(1);
			} else {
				lockedText.gameObject.SetActive(true);
				disableAllSlots();
				setStartButton(false);
			}
		} else if (name.Equals("buttons_Armor2")) {
			disableAllArmor();
			armorSelection.setArmor2(true);
			armorText.text = GameDataScript.getArmorName(2).ToUpper();
			setAvailableSlots(2);
			setArmorItemsData(2);
			lifeDisplay.setArmorNum(2);
			if (GameDataScript.getUnlockedArmor(2) == true) {
				lockedText.gameObject.SetActive(false);
				setStartButton(true);
				GameDataScript.setSelectedBaseArmor(2);
			} else {
				lockedText.gameObject.SetActive(true);
				disableAllSlots();
				setStartButton(false);
			}
		} else if (name.Equals("buttons_Armor3")) {
			disableAllArmor();
			armorSelection.setArmor3(true);
			armorText.text = GameDataScript.getArmorName(3).ToUpper();
			setAvailableSlots(3);
			setArmorItemsData(3);
			lifeDisplay.setArmorNum(3);
			if (GameDataScript.getUnlockedArmor(3) == true) {
				lockedText.gameObject.SetActive(false);
				setStartButton(true);
				GameDataScript.setSelectedBaseArmor(3);
			} else {
				lockedText.gameObject.SetActive(true);
				disableAllSlots();
				setStartButton(false);
			}
		}
		
		// Runs for any click, even on a name outside the four armor buttons, so the arrow always
		// follows the clicked button.
		selectionArrow.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
		tk2dButtonSound.playSoundUp();
		GameObject hudCamera = GameObject.Find("/Main Camera/HUDCamera");
	}

    void OnDisable() {
        uiButtonItem.OnDown -= ButtonDown;
        uiButtonItem.OnClickUIItem -= Clicked;
    }
	#region private methods
	/// <summary>
	/// Armors 1 to 3 are turned off, then setArmor0 is called with no argument. This leaves the
	/// player on armor 0 until a caller turns another armor on, as Clicked does right after.
	/// </summary>
	private void disableAllArmor () {
		armorSelection.setArmor1(false);
		armorSelection.setArmor2(false);
		armorSelection.setArmor3(false);
		armorSelection.setArmor0();
	}
	
	/// <summary>
	/// Slot counts per armor: 0 gives 5, 1 gives 10, 2 gives 15 and 3 gives 4. Any other index
	/// leaves the slots and selectedAvailableSlot unchanged.
	/// </summary>
	private void setAvailableSlots(int selectedBaseArmor) {
		if (selectedBaseArmor == 0) {
			enableSlots(5);
		} else if (selectedBaseArmor == 1) {
			enableSlots(10);
		} else if (selectedBaseArmor == 2) {
			enableSlots(15);
		} else if (selectedBaseArmor == 3) {
			enableSlots(4);
		}
	}
	
	/// <summary>
	/// The start button is white with its collider on when set is true. Otherwise it is gray with
	/// its collider off, so it can no longer be hit.
	/// </summary>
	private void setStartButton(bool set) {
		if (set == true) {
			startButton.renderer.material.color = Color.white;
			startButton.collider.enabled = true;
		} else {
			startButton.renderer.material.color = Color.gray;
			startButton.collider.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Only color and collider are changed; item clones already parented to the slots are left in
	/// place.
	/// </summary>
	private void disableAllSlots() {
		slot1.renderer.material.color = Color.red;
		slot2.renderer.material.color = Color.red;
		slot3.renderer.material.color = Color.red;
		slot4.renderer.material.color = Color.red;
		slot5.renderer.material.color = Color.red;
		slot6.renderer.material.color = Color.red;
		slot7.renderer.material.color = Color.red;
		slot8.renderer.material.color = Color.red;
		slot9.renderer.material.color = Color.red;
		slot10.renderer.material.color = Color.red;
		slot11.renderer.material.color = Color.red;
		slot12.renderer.material.color = Color.red;
		slot13.renderer.material.color = Color.red;
		slot14.renderer.material.color = Color.red;
		slot15.renderer.material.color = Color.red;
		
		slot1.collider.enabled = false;
		slot2.collider.enabled = false;
		slot3.collider.enabled = false;
		slot4.collider.enabled = false;
		slot5.collider.enabled = false;
		slot6.collider.enabled = false;
		slot7.collider.enabled = false;
		slot8.collider.enabled = false;
		slot9.collider.enabled = false;
		slot10.collider.enabled = false;
		slot11.collider.enabled = false;
		slot12.collider.enabled = false;
		slot13.collider.enabled = false;
		slot14.collider.enabled = false;
		slot15.collider.enabled = false;
	}
	
	/// <summary>
	/// Stores num in selectedAvailableSlot, resets all slots to red, then whitens the first num.
	/// For num = 4, slots 1 to 4 become white and clickable, slots 5 to 15 stay red, and the label
	/// reads "AVAILABLE SLOTS (4)". A num of 0 or less leaves every slot red, and a num above 15
	/// acts like 15.
	/// </summary>
	private void enableSlots(int num) {
		GameDataScript.selectedAvailableSlot = num;
		
		disableAllSlots();
		availableSlot.text = "AVAILABLE SLOTS (" + num.ToString() + ")";
		if (num >= 1) {
			slot1.renderer.material.color = Color.white;
			slot1.collider.enabled = true;
		}
		if (num >= 2) {
			slot2.renderer.material.color = Color.white;
			slot2.collider.enabled = true;
		}
		if (num >= 3) {
			slot3.renderer.material.color = Color.white;
			slot3.collider.enabled = true;
		}
		if (num >= 4) {
			slot4.renderer.material.color = Color.white;
			slot4.collider.enabled = true;
		}
		if (num >= 5) {
			slot5.renderer.material.color = Color.white;
			slot5.collider.enabled = true;
		}
		if (num >= 6) {
			slot6.renderer.material.color = Color.white;
			slot6.collider.enabled = true;
		}
		if (num >= 7) {
			slot7.renderer.material.color = Color.white;
			slot7.collider.enabled = true;
		}
		if (num >= 8) {
			slot8.renderer.material.color = Color.white;
			slot8.collider.enabled = true;
		}
		if (num >= 9) {
			slot9.renderer.material.color = Color.white;
			slot9.collider.enabled = true;
		}
		if (num >= 10) {
			slot10.renderer.material.color = Color.white;
			slot10.collider.enabled = true;
		}
		if (num >= 11) {
			slot11.renderer.material.color = Color.white;
			slot11.collider.enabled = true;
		}
		if (num >= 12) {
			slot12.renderer.material.color = Color.white;
			slot12.collider.enabled = true;
		}
		if (num >= 13) {
			slot13.renderer.material.color = Color.white;
			slot13.collider.enabled = true;
		}
		if (num >= 14) {
			slot14.renderer.material.color = Color.white;
			slot14.collider.enabled = true;
		}
		if (num >= 15) {
			slot15.renderer.material.color = Color.white;
			slot15.collider.enabled = true;
		}
	}
	#endregion

	/// <summary>
	/// Rebuilds the slots from the armor's saved item string. Gun entries also send setGun1,
	/// setGun2 or setGun3 to the player, while bullet, gear and bomb entries only place their
	/// button.
	/// </summary>
	private void setArmorItemsData(int armorIndex){
		// The saved string is split on '-'; for example, "buttons_Gun1-buttons_Gear2" gives two
		// entries, placed in Slot0 and Slot1.
		GameDataScript.selected_SlotItemsList = new System.Collections.Generic.List<string>(GameDataScript.getArmorItems(armorIndex).Split('-'));
		// Every slot's item is destroyed first, so loading a new armor never stacks a second copy
		// on top of it, and slots past the end of a shorter list are emptied too.
		foreach (RemoveItemsFromSlot slot in GameObject.Find("/Main Camera/HUDCamera/gearsPanel/Slots").GetComponentsInChildren<RemoveItemsFromSlot>()) {
			if (slot.isSlotTaken == true) {
				Destroy(slot.slotItem);
				slot.isSlotTaken = false;
			}
		}
		// i counts every entry, including names that match no branch. An unrecognised entry
		// therefore leaves its slot empty without shifting the later items.
		int i = 0;
		foreach (string slotItemStr in GameDataScript.selected_SlotItemsList) {
			if (slotItemStr.Equals("buttons_Gun1")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/guns/buttons_Gun1");
				setSlotItem(i, weaponButton);
				GameDataScript.mainPlayer.SendMessage("setGun1");
			} else if (slotItemStr.Equals("buttons_Gun2")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/guns/buttons_Gun2");
				setSlotItem(i, weaponButton);
				GameDataScript.mainPlayer.SendMessage("setGun2");
			} else if (slotItemStr.Equals("buttons_Gun3")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/guns/buttons_Gun3");
				setSlotItem(i, weaponButton);
				GameDataScript.mainPlayer.SendMessage("setGun3");
			} else if (slotItemStr.Equals("buttons_Gun1_Bullet1")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B1/buttons_Gun1_Bullet1");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun1_Bullet2")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B1/buttons_Gun1_Bullet2");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun1_Bullet3")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B1/buttons_Gun1_Bullet3");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun2_Bullet1")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B2/buttons_Gun2_Bullet1");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun2_Bullet2")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B2/buttons_Gun2_Bullet2");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun2_Bullet3")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B2/buttons_Gun2_Bullet3");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun3_Bullet1")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B3/buttons_Gun3_Bullet1");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun3_Bullet2")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B3/buttons_Gun3_Bullet2");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gun3_Bullet3")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B3/buttons_Gun3_Bullet3");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gear1")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/specialGears/buttons_Gear1");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gear2")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/specialGears/buttons_Gear2");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Gear3")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/specialGears/buttons_Gear3");
				setSlotItem(i, weaponButton);
			} else if (slotItemStr.Equals("buttons_Bomb1")){
				GameObject weaponButton = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/buttons_Bomb1");
				setSlotItem(i, weaponButton);
			}
                        
			i++;
		}
	}

	/// <summary>
	/// Resets the same 16 source buttons that setArmorItemsData can place (3 guns, 9 bullets, 3
	/// gears and 1 bomb). Clones already sitting in slots are not destroyed here.
	/// </summary>
	private void resetAllSourceButtons(){
        GameObject itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/guns/buttons_Gun1");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/guns/buttons_Gun2");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/guns/buttons_Gun3");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B1/buttons_Gun1_Bullet1");
        setSourceButton(itemGameObject);
               
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B1/buttons_Gun1_Bullet2");
        setSourceButton(itemGameObject);
               
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B1/buttons_Gun1_Bullet3");
        setSourceButton(itemGameObject);
               
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B2/buttons_Gun2_Bullet1");
        setSourceButton(itemGameObject);
               
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B2/buttons_Gun2_Bullet2");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B2/buttons_Gun2_Bullet3");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B3/buttons_Gun3_Bullet1");
        setSourceButton(itemGameObject);
               
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B3/buttons_Gun3_Bullet2");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/gearsPanel2_B3/buttons_Gun3_Bullet3");
        setSourceButton(itemGameObject);
		
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/specialGears/buttons_Gear1");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/specialGears/buttons_Gear2");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/specialGears/buttons_Gear3");
        setSourceButton(itemGameObject);
        
        itemGameObject = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection/buttons_Bomb1");
        setSourceButton(itemGameObject);
	}

        /// <summary>
        /// Marks a source button as not on a slot and makes it white again, the reverse of the
        /// source-side steps in setSlotItem.
        /// </summary>
        private void setSourceButton(GameObject weaponButton){
                AddItemsToSlot sourceButton = weaponButton.GetComponent<AddItemsToSlot>();
                sourceButton.isOnSlot = false;
                weaponButton.renderer.material.color = Color.white; 
        }
        
        /// <summary>
        /// slotNum is zero-based and becomes part of the slot's path, so 0 finds "Slot0". The clone
        /// is created at the slot's position and then parented to it, and Instantiate copies
        /// AddItemsToSlot, so the clone's isOnSlot is set explicitly.
        /// </summary>
        private void setSlotItem(int slotNum, GameObject weaponButton){
                GameObject slotObject = GameObject.Find("/Main Camera/HUDCamera/gearsPanel/Slots/Slot"+slotNum);
                GameObject gameObj = (GameObject) Instantiate(weaponButton, slotObject.transform.position,Quaternion.identity);
                gameObj.GetComponent<AddItemsToSlot>().isOnSlot = true;
                gameObj.transform.parent = slotObject.transform;
                gameObj.renderer.material.color = Color.white;
                
                // The source button stays in the selection list but is greyed and marked as used,
                // so the same item shows as already placed.
                AddItemsToSlot sourceButton = weaponButton.GetComponent<AddItemsToSlot>();
                sourceButton.isOnSlot = true;
                weaponButton.renderer.material.color = Color.grey;
                
                // The slot records both the clone and its source. setArmorItemsData's cleanup loop
                // later reads isSlotTaken and slotItem from here.
                RemoveItemsFromSlot slotRemover = slotObject.GetComponent<RemoveItemsFromSlot>();
                slotRemover.isSlotTaken = true;
                slotRemover.slotItem = gameObj;
                slotRemover.sourceItem = weaponButton;
        }
}
