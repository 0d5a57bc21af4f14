using UnityEngine;
using System;
using System.Linq;
using System.Collections;

/// <summary>
/// Button on a loadout slot. A click slides the weapon pane in when it is hidden, otherwise empties
/// the slot and frees the item that filled it.
/// </summary>
public class RemoveItemsFromSlot : MonoBehaviour {
	tk2dUIItem uiButtonItem;
	Transform weaponsSelectionPane;
	Transform getAmmoPane;
	tk2dUISoundItem tk2dButtonSound;
	GameObject buttonSignalEffect;
	
	[HideInInspector] public bool isSlotTaken = false;
	public GameObject slotItem;
	public GameObject sourceItem;

	void Awake() {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		weaponsSelectionPane = GameObject.Find("/Main Camera/HUDCamera/WeaponsSelection").transform;
		getAmmoPane = GameObject.Find("/Main Camera/HUDCamera/AmmoSelection").transform;
		tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
		buttonSignalEffect = GameObject.Find("ButtonSignalEffect");
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only the object named "Slot1" drives the shared ButtonSignalEffect, so the particles
		// pulse on the first slot while it is empty.
		if(name.Equals("Slot1")) {
			buttonSignalEffect.transform.position = transform.position;
			
			if(!isSlotTaken){
				buttonSignalEffect.particleSystem.enableEmission = true;
			} else {
				buttonSignalEffect.particleSystem.enableEmission = false;
			}
		}
	}
	
	void OnEnable() {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown() {
	}
	private void Clicked(tk2dUIItem clickedUIItem) {
		//remove the item from the slot if there is any on it
		//means squping out weapon button pane
		if(weaponsSelectionPane.localPosition.x < -3.2f) {  //moveCoor + width
			Hashtable hash = new Hashtable();
			hash.Add("x", -3.1f);
			hash.Add("islocal", true);
			hash.Add("ignoretimescale", true);
			iTween.MoveTo(weaponsSelectionPane.gameObject, hash);
			
			// Only one side pane is shown at a time, so showing weapons pushes the ammo pane back
			// out.
			if(getAmmoPane.localPosition.x > -3.2f){
				Hashtable hash2 = new Hashtable();
				hash2.Add("x", -7.6f);
				hash2.Add("islocal", true);
				hash2.Add("ignoretimescale", true);
				iTween.MoveTo(getAmmoPane.gameObject, hash2);
			}
			//button sound
			tk2dButtonSound.playSoundUp();
		} else {
			//if the slot is holding an item, then remove the item
			//and free, then broadcast free to sourceItem plus give it back the previous coor

			if(slotItem!=null){
				if(isSlotTaken){
					
					
					slotItem.renderer.material.color = Color.white;

					// The slot's copy is destroyed, while the source button stays and is only
					// restored to white and marked free.
					GameObject.Destroy(slotItem);

					//broadcast the free
					sourceItem.renderer.material.color = Color.white;

					AddItemsToSlot newSourceItem = sourceItem.GetComponent<AddItemsToSlot>();
					newSourceItem.isOnSlot = false;

					//reset the scale
					sourceItem.transform.localScale = new Vector3(1.4f, 1.4f, 1.0f);
					iTween.ScaleTo(sourceItem, iTween.Hash("x", 1, "y", 1, "easetype", "spring", "time", .3f
					                                       , "islocal", true, "ignoretimescale", true));


					// The index comes from the digits after the last 't' in the name, so "Slot1"
					// gives 1. Any other 't' in the name would break the parse.
					int slotIndex = int.Parse(name.Split('t')[1]);

					// Remove and Insert keep the list length, so the other slots keep their
					// indices; "empty" marks the freed one.
					GameDataScript.selected_SlotItemsList.RemoveAt(slotIndex);
					GameDataScript.selected_SlotItemsList.Insert(slotIndex, "empty");

					isSlotTaken = false;
					// Stores the changed list against the current armor so the emptied slot
					// persists.
					GameDataScript.setArmorItems(GameDataScript.selectedArmorIndex, GameDataScript.selected_SlotItemsList);

					tk2dButtonSound.playSoundUp();
				}
			}
		}
	}
	
	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}


	void printList(){
		string tempStr = string.Empty;
		int count = 0;
		foreach(string str in GameDataScript.selected_SlotItemsList){
			tempStr += str + " - ";
			count++;
		}
		Debug.Log("LIST: " + tempStr);
	}
}
