/*
 * Turns a gear button into a selectable item that, when tapped, puts a copy of itself into the
 * first free equipment slot and records the choice in shared game data. Awake caches the
 * components, writes the ammo label and applies the lock state from GameDataScript's unlock data
 * before any tap can arrive. Clicked picks the first "empty" entry in
 * GameDataScript.selected_SlotItemsList and writes the object's name there. setSlotItem then
 * spawns the copy under the matching Slot object, links it to that slot and greys the source.
 * Update switches the collider off for placed or locked items.
 */
using UnityEngine;

public class AddItemsToSlot : MonoBehaviour {

    public GameObject lockIconPrefab;
    private Transform weaponsSelectionPane;
    private tk2dUIItem uiButtonItem;
    private tk2dUISoundItem tk2dButtonSound;

    [HideInInspector]
    public bool isOnSlot;
    private bool isItemLocked;
    private GameObject lockIconGO;

	// Use this for initialization
	void Awake () {
        uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
        weaponsSelectionPane = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection").transform;
        tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();

        updateAmmoCounts(); //initialize ammos
        InitializeAllItems(); //initialize locks for item
	}

    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
        
        // Both the greyed source and its copy have isOnSlot set, so neither takes taps on its
        // collider while placed; a free item takes taps only while unlocked.
        if (isOnSlot)
        {
            collider.enabled = false;
        }
        else
        {
            collider.enabled = true;
            if (isItemLocked)
            {
                collider.enabled = false;
            }
            else
            {
                collider.enabled = true;
            }
        }
	}

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so disabling and enabling the object never
        // adds the handlers twice.
        uiButtonItem.OnDown += ButtonDown;
        uiButtonItem.OnClickUIItem += Clicked;
    }

    void ButtonDown()
    {
    }

    void Clicked(tk2dUIItem clickedUIItem)
    {
        if(isOnSlot) {
            return;
        }

        if(isItemLocked) {
            return;
        }

        //find the next free spot to place the item
        int pos = GameDataScript.selected_SlotItemsList.IndexOf("empty");

        //check if available slots
        if(pos < 0 || pos > GameDataScript.selectedAvailableSlot) {
            // IndexOf gives -1 when no entry is "empty", and a free entry past
            // GameDataScript.selectedAvailableSlot is refused too. For example, with
            // selectedAvailableSlot 1 and list ["Gun1","empty","empty"], pos is 1 and is accepted.
            return;
        }

        // The entry is replaced in place, so the list keeps its length and index pos still matches
        // the object named Slot{pos}.
        GameDataScript.selected_SlotItemsList.RemoveAt(pos);
        GameDataScript.selected_SlotItemsList.Insert(pos, name);

        setSlotItem(pos);
    }

    void OnDisable()
    {
        uiButtonItem.OnDown -= ButtonDown;
        uiButtonItem.OnClickUIItem -= Clicked;
    }

    void setSlotItem(int slotNum)
    {
        // The list index picks the slot object by name, e.g. pos 2 finds ".../Slots/Slot2".
        string slotPath = "/Main Camera/HUDCamera/gearsPanel/Slots/Slot" + slotNum;
        GameObject targetSlot = GameObject.Find(slotPath);

        GameObject slotItem = Instantiate(gameObject, targetSlot.transform.position, Quaternion.identity) as GameObject;
        // The copy in the slot is on the slot too, so a tap on it reaches the slot, not a new one.
        slotItem.GetComponent<AddItemsToSlot>().isOnSlot = true;
        // The copy starts at 1.4 scale and springs down to 1 over 0.3 s. Because the tween ignores
        // time scale, it still plays when the game's time scale is 0.
        slotItem.transform.localScale = new Vector3(1.4f, 1.4f, 1.0f);

        iTween.ScaleTo(slotItem, iTween.Hash("x", 1, "y", 1, "easetype", "spring", "time", 0.3f, "islocal", true, "ignoretimescale", true));
        // Parenting after spawning at the slot's position keeps the copy where it is and makes it
        // move with the slot.
        slotItem.transform.parent = targetSlot.transform;
        slotItem.renderer.material.color = Color.white;

        isOnSlot = true;
        // White on the copy and grey on the source show which button is already in use.
        renderer.material.color = Color.gray;

        /// set source item
        RemoveItemsFromSlot slot = targetSlot.GetComponent<RemoveItemsFromSlot>();
        // The slot's RemoveItemsFromSlot keeps the copy and the source object and is marked as
        // taken.
        slot.isSlotTaken = true;
        slot.slotItem = slotItem;
        slot.sourceItem = gameObject;

        /// set gameData
        GameDataScript.setArmorItems(GameDataScript.selectedArmorIndex, GameDataScript.selected_SlotItemsList);

        // The sound plays only once an item has been placed; taps that return early stay silent.
        tk2dButtonSound.playSoundUp();
    }

    /// <summary>
    /// Each known name, on the source button or on a "(Clone)" copy made by Instantiate, writes its
    /// total from GameDataScript into the first tk2dTextMesh among its children. Names that match
    /// none leave the label as it is.
    /// </summary>
    public void updateAmmoCounts()
    {
        if(name.Equals("buttons_Gun1") || name.Equals("buttons_Gun1(Clone)")) {
            tk2dTextMesh tk2dText = gameObject.GetComponentInChildren<tk2dTextMesh>();
            tk2dText.text = GameDataScript.getGUN1_TotalAmmo().ToString();
        }

        if(name.Equals("buttons_Gun1_Bullet1") || name.Equals("buttons_Gun1_Bullet1(Clone)")) {
            tk2dTextMesh tk2dText = gameObject.GetComponentInChildren<tk2dTextMesh>();
            tk2dText.text = GameDataScript.getGUN1_Tranq_TotalAmmo().ToString();
        }

        if(name.Equals("buttons_Gun2") || name.Equals("buttons_Gun2(Clone)")) {
            tk2dTextMesh tk2dText = gameObject.GetComponentInChildren<tk2dTextMesh>();
            tk2dText.text = GameDataScript.getGUN2_TotalAmmo().ToString();
        }

        if(name.Equals("buttons_Gun3") || name.Equals("buttons_Gun3(Clone)")) {
            tk2dTextMesh tk2dText = gameObject.GetComponentInChildren<tk2dTextMesh>();
            tk2dText.text = GameDataScript.getGUN3_TotalAmmo().ToString();
        }

        if(name.Equals("buttons_Bomb1") || name.Equals("buttons_Bomb1(Clone)")) {
            tk2dTextMesh tk2dText = gameObject.GetComponentInChildren<tk2dTextMesh>();
            tk2dText.text = GameDataScript.getTotalBombs().ToString();
        }
    }

    /// <summary>
    /// The names tested in the five methods are all distinct, so at most one setUnlockConditions
    /// call happens per object. Buttons with no call keep isItemLocked false.
    /// </summary>
    public void InitializeAllItems()
    {
        SetGun1_Upgrades();
        SetGun2_Upgrades();
        SetGun3_Upgrades();
        SetBomb_Upgrades();
        SetSpecialGear_Upgrades();
    }

    /// <summary>
    /// True removes any lock icon and clears the lock; false goes to setLocked.
    /// </summary>
    private void setUnlockConditions(bool isUnlock)
    {
        if (isUnlock)
        {
            if (lockIconGO != null)
            {
                Destroy(lockIconGO);
            }

            isItemLocked = false;
        }
        else
        {
            setLocked();
        }
    }

    /// <summary>
    /// The guard stops a second lock icon from being made when the item is already locked. The icon
    /// is parented to the button so it follows it.
    /// </summary>
    private void setLocked()
    {
        if (isItemLocked)
        {
            return;
        }

        lockIconGO = Instantiate(lockIconPrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
        
        lockIconGO.transform.parent = gameObject.transform;
        isItemLocked = true;
    }

    /// <summary>
    /// Only exact names match, so a "(Clone)" copy gets no lock here. Each matched name passes a
    /// fixed index to getUnlockedGun1Addons, and the "_UP" branches make no call.
    /// </summary>
    private void SetGun1_Upgrades()
    {
        if(name.Equals("buttons_Gun1"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun1Addons(1));
            
        }
        else if(name.Equals("buttons_Gun1_Bullet1"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun1Addons(2));
        }
        else if (name.Equals("buttons_Gun1_Bullet2"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun1Addons(3));
        }
        else if (name.Equals("buttons_Gun1_Bullet1_UP1"))
        {

        }
        else if (name.Equals("buttons_Gun1_Bullet1_UP2"))
        {

        }
        else if (name.Equals("buttons_Gun1_Bullet3"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun1Addons(6));
        }
        else if (name.Equals("buttons_Gun1_Bullet1_UP3"))
        {

        }
    }

    /// <summary>
    /// Same pattern as SetGun1_Upgrades, with fixed indexes passed to getUnlockedGun2Addons.
    /// </summary>
    private void SetGun2_Upgrades()
    {
        if (name.Equals("buttons_Gun2"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun2Addons(1));
        }
        else if (name.Equals("buttons_Gun2_UP1"))
        {

        }
        else if (name.Equals("buttons_Gun2_Bullet1"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun2Addons(3));
        }
        else if (name.Equals("buttons_Gun2_UP2"))
        {

        }
        else if (name.Equals("buttons_Gun2_Bullet2"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun2Addons(5));
        }
        else if (name.Equals("buttons_Gun2_UP3"))
        {

        }
        else if (name.Equals("buttons_Gun2_Bullet3"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun2Addons(7));
        }
    }

    /// <summary>
    /// Same pattern as SetGun1_Upgrades, with fixed indexes passed to getUnlockedGun3Addons.
    /// </summary>
    private void SetGun3_Upgrades()
    {
        if (name.Equals("buttons_Gun3"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun3Addons(1));
        }
        else if (name.Equals("buttons_Gun3_Bullet1"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun3Addons(2));
        }
        else if (name.Equals("buttons_Gun3_UP1"))
        {

        }
        else if (name.Equals("buttons_Gun3_Bullet2"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun3Addons(4));
        }
        else if (name.Equals("buttons_Gun3_UP2"))
        {

        }
        else if (name.Equals("buttons_Gun3_UP3"))
        {

        }
        else if (name.Equals("buttons_Gun3_Bullet3"))
        {
            setUnlockConditions(GameDataScript.getUnlockedGun3Addons(7));
        }
    }

    /// <summary>
    /// Only "buttons_Bomb1" is checked against unlock data; its "_UP" names make no call.
    /// </summary>
    private void SetBomb_Upgrades()
    {
        if (name.Equals("buttons_Bomb1"))
        {
            setUnlockConditions(GameDataScript.getUnlockedBomb(1));
        }
        else if (name.Equals("buttons_Bomb1_UP1"))
        {

        }
        else if (name.Equals("buttons_Bomb1_UP2"))
        {

        }
        
    }

    /// <summary>
    /// Each gear button from 1 to 3 passes its own number to getUnlockedSpecialGear.
    /// </summary>
    private void SetSpecialGear_Upgrades()
    {
        if (name.Equals("buttons_Gear1"))
        {
            setUnlockConditions(GameDataScript.getUnlockedSpecialGear(1));
        }
        else if (name.Equals("buttons_Gear2"))
        {
            setUnlockConditions(GameDataScript.getUnlockedSpecialGear(2));
        }
        else if (name.Equals("buttons_Gear3"))
        {
            setUnlockConditions(GameDataScript.getUnlockedSpecialGear(3));
        }
    }

    /// <summary>
    /// Joins each entry with " - " and logs it, e.g. ["Gun1","empty"] logs "LIST: Gun1 - empty - ".
    /// </summary>
    private void printList() {
        string tmp = string.Empty;
        int index = 0;
        foreach(string item in GameDataScript.selected_SlotItemsList) {
            tmp = tmp + item + " - ";
            index++;
        }

        Debug.Log("LIST: " + tmp);
    }
}
