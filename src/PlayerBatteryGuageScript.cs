/*
 * Holds a character's battery charge and shows it on a HUD bar scaled along x. Awake loads stored
 * and maximum charge outside CharacterScene. UpdateCharge and DischargeBatt set the target scale
 * to remaining over maximum, clamped at 0, and LateUpdate eases the shown scale toward it. For a
 * Player-tagged object on layer 13, DischargeBatt also passes the same cost to the original
 * player's battery.
 */
using UnityEngine;

public class PlayerBatteryGuageScript : MonoBehaviour {
	
	public static float DISCHARGE_GUN1_ENERGY		= 5f;
	public static float DISCHARGE_GUN2_EMP			= 15f;
	public static float DISCHARGE_GUN2_ENERGY		= 10f;
	public static float DISCHARGE_GUN3_ENERGY		= 20f;
	public static float DISCHARGE_HEAL				= 0.4f;
	
	public static float DISCHARGE_SILENTRUN			= 0.1f;
	public static float DISCHARGE_SKYEYE			= 0.2f;
	public static float DISCHARGE_SPHEREARMOR		= 0.2f;
	public static float DISCHARGE_STEALTHCAMO		= 0.1f;
	
	
	private Transform		batteryBar;					// Reference to the battery bar.
	
	public float			remainingCharge;					// How much energy the player has
	
	public	bool			isDischarged 		= false;
	public	bool			isCharging			= false;
	
	
	private float 			maxCharge;						// The maximum charge of the battery.
	
	private float			scaleLerpValue		= 1;
	
	
	private float			battScale			= 1;
	
	void Awake () {
		
		if(!Application.loadedLevelName.Equals("CharacterScene")){
			remainingCharge		= GameDataScript.getRemainingBattery();
			maxCharge			= GameDataScript.getMaxBattery();
			batteryBar	 		= GameObject.Find("/HUDCamera/topHUD/battLine").transform;
		}
	}
	
	
	
	// Use this for initialization
	void Start () {
		UpdateCharge();
	}
	
	public void UpdateCharge () {
		battScale	= remainingCharge / maxCharge;
		if(battScale <= 0){
			battScale = 0;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		// CharacterScene has no HUD bar.
		if(Application.loadedLevelName.Equals("CharacterScene")){
			return;
		}
		
		// At 60 frames per second the factor is about 0.067, so each frame closes roughly a
		// fifteenth of the gap to the target scale.
		scaleLerpValue	= Mathf.Lerp(scaleLerpValue,battScale,Time.deltaTime*4);
		batteryBar.localScale 	= new Vector3(scaleLerpValue,1,1);
	}
	
	public void DischargeBatt(float value) {
		
	
		if(isDischarged){
			return;
		}
		
		// Charge itself can go below 0; only the bar scale is clamped. isDischarged then blocks
		// later drains. For example, 30 of 100 minus 15 leaves 15, a scale of 0.15.
		remainingCharge	-= value;
		battScale		= remainingCharge / maxCharge;
		if(battScale <= 0){
			battScale = 0;
		}
		
		if(remainingCharge <= 0){
			isDischarged = true;
		}
		
		if(gameObject.layer == 13 && gameObject.tag.Equals("Player")){
			
			PlayerBatteryGuageScript origBatt	= PlayerArmorManager.origPlayer.GetComponent<PlayerBatteryGuageScript>();
			origBatt.DischargeBatt(value);
		}
		
	}
}
