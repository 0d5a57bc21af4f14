/*
 * Runs three battery-powered gears on the player object: gear 1 is a speed run shown by a light
 * effect, gear 2 heals while a skin object is shown, and gear 3 (sky eye) marks living, awake
 * enemies. gearActivate picks a gear from GameDataScript.gearSetting's state and calls setGear1,
 * setGear2 or setGear3, which set the effects and on-flags. FixedUpdate reads those flags every
 * physics tick, drains the battery for each running gear, and turns a gear off when the battery is
 * discharged or the player is dead. FixedUpdate does no per-tick work for an AI-controlled object.
 */
using UnityEngine;

public class SGearSelectionScript : MonoBehaviour {
	
	public GameObject            lightEffect;
	public GameObject           dragonSkin;
	public GameObject            electricEffect;
	public ParticleSystem       positionMarkPrefab;
	private GameObject          gears4_offLight;
	private GameObject			eyeSkyButton;
	private PlayerTexturesScript playerTextures;
	private PlayerLifeGuageScript playerLifeGuage;
	private PlayerBatteryGuageScript playerBattery;
	private PlayerSFXScript playerSounds;
	private LifeScript playerLife;
	
	private float maxLife;
	
	private bool isStealthActive    = false;
	private bool isHealOn           = false;
	private bool isSpeedRunOn		= false;
	private bool isSkyEyeOn			= false;
	
	/// <summary>
	/// Life added on each heal tick; dragonHeal sets it.
	/// </summary>
	private float healFactor = 1.0f;
	/// <summary>
	/// Sky eye ticks left; it counts down in FixedUpdate while the gear runs.
	/// </summary>
	private int skyEyeCounter = 100;
	private int skyEyeRechargeCounter = 1000;
	
	
	void  Awake(){
		
		playerTextures = GameObject.Find(name + "/texture").GetComponent( typeof(PlayerTexturesScript) ) as PlayerTexturesScript;// texture mussle, muzzle_light, stealthEffect, invisFx
		
		playerLifeGuage = GetComponent( typeof ( PlayerLifeGuageScript ) ) as PlayerLifeGuageScript;  //HUD_boss_guagebar
		
		playerSounds = GetComponent( typeof ( PlayerSFXScript ) ) as PlayerSFXScript;  // sounds
		
		playerBattery = GetComponent( typeof ( PlayerBatteryGuageScript ) ) as PlayerBatteryGuageScript; // battery HUD stuffs
		
		playerLife = GetComponent( typeof ( LifeScript ) ) as LifeScript;  // health variables
		
		gears4_offLight = GameObject.Find( "/HUDCamera/gearsPanel/gearsPanel4/onoff_light_red" );
		
        eyeSkyButton = GameObject.Find( "/HUDCamera/gearsPanel/gearsPanel4/buttons_Gear3" );
	}
	
	void  Start (){
		lightEffect.SetActive(false);
		dragonSkin.SetActive(false);
		// Cached once here; the heal clamps life to this value.
		maxLife = GameDataScript.getMaxLife();
	}
	
	void  FixedUpdate (){ 
	    if(!playerLife.isAI){
			if ( isHealOn ){
			
				if ( playerBattery.isDischarged || playerLife.isDead) 
				{
					setGear2(false);
					
				}
				else
				{
					// Overshoot past maxLife, floored at zero. Example: life 99.5, heal 1, max 100
					// gives overshoot 0.5, so life becomes 100; with life 95 the overshoot is -4,
					// clamped to 0, so life becomes 96.
					float remaining = playerLife.remainingLife + healFactor - maxLife;
					if ( remaining < 0.0f ) remaining = 0.0f;
					
					playerLife.remainingLife = playerLife.remainingLife + healFactor - remaining;
				
					playerBattery.DischargeBatt( PlayerBatteryGuageScript.DISCHARGE_HEAL);
					// Healing and the skin stop once life reaches maxLife.
					if ( playerLife.remainingLife == maxLife) {
						isHealOn = false;
						setGear2(false);
					}
				}
			}
			
			if ( isSpeedRunOn){
				if ( playerBattery.isDischarged || playerLife.isDead)  
				{
					setGear1(false);
				}
				else
				{
					playerBattery.DischargeBatt( PlayerBatteryGuageScript.DISCHARGE_SILENTRUN);
				}
			}
			
			if (isSkyEyeOn && skyEyeCounter>=0)
			{
				
				// Starting from 100, a tick at counter 2 marks enemies and a tick at counter 0
				// turns the gear off.
				if ( playerBattery.isDischarged || skyEyeCounter<=0 || playerLife.isDead) 
				{
					setGear3(false);
					// Runs after setGear3(false), so this 100 replaces the 20 that setGear3(false)
					// writes.
					skyEyeCounter = 100;
				}
				else
				{
					playerBattery.DischargeBatt( PlayerBatteryGuageScript.DISCHARGE_SKYEYE);
					if (skyEyeCounter == 2) 
					{
						MarkAllEnemies();
					}
					skyEyeCounter--;
				}
			}
		}
			
	}
	
	
	public void  setGear1( bool active  ){
		if ( active ) {
			// Skips the sound and effect replay when the gear is already on.
			if ( !lightEffect.activeInHierarchy ){ 
			
				// An AI player bypasses the discharged check.
				if ( playerBattery.isDischarged && !playerLife.isAI ) {
					GameDataScript.gearSetting.isOn = false;
					gears4_offLight.SetActive(true);
				}
				else
				{
					lightEffect.SetActive(true);
            	
					playerSounds.PlayGearChange();
					electricEffect.particleSystem.Play();
					isSpeedRunOn = true;
				}
			}
		}
		else
		{
			 if ( lightEffect.activeInHierarchy )
			 {
					lightEffect.SetActive(false);
			
					playerSounds.PlayGearChange();
					electricEffect.particleSystem.Play();
					isSpeedRunOn = false;
            		// toggle off gear
					if (!playerLife.isAI) {
						GameDataScript.gearSetting.isOn = false;
						gears4_offLight.SetActive(true);
					}
			 }
		}
	}
	
   public void  setGear2( bool active  ){
		if ( active ) {
			if ( !dragonSkin.activeInHierarchy ){ 
				
				if ( playerBattery.isDischarged  && !playerLife.isAI) {
					GameDataScript.gearSetting.isOn = false;
					gears4_offLight.SetActive(true);
				}
				else
				{
					// Sets isHealOn and healFactor so FixedUpdate starts healing on the next tick.
					dragonHeal(1.0f);
					
					dragonSkin.SetActive(true);
					playerSounds.PlayGearChange();
					
					electricEffect.particleSystem.Play();
					
				}
			}
		}
		else
		{
			if ( dragonSkin.activeInHierarchy ){
				
				// Clears the heal flag before hiding the skin, so FixedUpdate stops adding life.
				dragonHealStop();
				dragonSkin.SetActive(false);
				playerSounds.PlayGearChange();
					
				electricEffect.particleSystem.Play();
				// toggle off gear
				if (!playerLife.isAI) {
					GameDataScript.gearSetting.isOn = false;
					gears4_offLight.SetActive(true);
				}
			}
		}
	}
	
	public void  setGear3( bool active) {
		
		
		
		// No battery check happens here; if the battery is already discharged, FixedUpdate turns
		// the gear off on its next tick.
		if (active)	   //  sky eye function. this marks all the targets in the area.
		{
			isSkyEyeOn = true;
			
			playerSounds.PlaySkyEyeEffect();
			
		}else
		{
			isSkyEyeOn = false;
			// After a manual stop, the next sky eye run counts down from 20 instead of 100.
			skyEyeCounter = 20;
			GameDataScript.gearSetting.isOn = false;
			gears4_offLight.SetActive(true);
		}
	}
	
	public void  gearActivate( bool active  ){
		
		// Any state other than the three gears does nothing.
		if ( GameDataScript.gearSetting.getState() == GearSetting.GEAR1 ){
			setGear1( active);
		}
		else if ( GameDataScript.gearSetting.getState() == GearSetting.GEAR2 ){
			setGear2( active);
		}
		else if (GameDataScript.gearSetting.getState() == GearSetting.GEAR3)
		{
			setGear3(active);
		}
	}
	
	public void dragonHeal(float value) 
	{
			isHealOn = true;
			healFactor = value;
	}
	
	public void dragonHealStop()
	{
			isHealOn = false;
	}
	
	
	public void MarkAllEnemies()
	{
		// Searches the whole scene on each call; only objects whose name contains AI_Enemy and
		// that are neither dead nor sleeping get a mark.
		GameObject[] bodyParts = GameObject.FindGameObjectsWithTag("Body");
		
		GameObject targetedEnemy = null;
		
		
		foreach (GameObject part in bodyParts) {
			float dist = Vector3.Distance(part.transform.position, transform.position);
			
			
			 LifeScript enemyLife = (LifeScript) part.GetComponent( typeof (LifeScript));
			if (!enemyLife.isDead && !enemyLife.isSleeping && part.name.Contains("AI_Enemy")) {
				// Places the marker 3.5 units above the body part.
				Vector3 partPos = new Vector3(part.transform.position.x, part.transform.position.y + 3.5f, part.transform.position.z);
				ParticleSystem targetMark = Instantiate(positionMarkPrefab, partPos,Quaternion.identity) as ParticleSystem;
				// Parenting makes the marker move with the enemy.
				targetMark.transform.parent = part.transform;
			}
			
		}
	}
	
	
	
}
