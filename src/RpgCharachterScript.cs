using UnityEngine;
using System.Collections;

/// <summary>
/// The character half of every humanoid: the player and the soldier, ally and civilian agents. It
/// plays their animations, moves and aims the player from the controls, and fires the gun and the
/// melee swings. Agents are driven by AgentNavMeshScript through the *NM_Agent calls; LifeScript
/// and the gear scripts send the *Anim messages.
/// </summary>
public class RpgCharachterScript : MonoBehaviour {

	public bool isAI = false;
	[HideInInspector]
	public bool isIdleSleeping = false;
	public bool isHappy = false;
	[HideInInspector]
	public bool isManualAiming = false;
	// True while a hit reaction plays.
	public bool hitAnimReset {
		get { return hitResetCount > 0; }
	}

	// The aim and look origin: the head.
	public Transform headLookPoint;

	public float walkSpeed = 1.5f;
	public float runSpeed = 4f;

	[HideInInspector]
	public LifeScript playerLife;

	// The hands spawned in front of the player by a melee swing, named MeleeRhand and MeleeLhand.
	public GameObject meleeRhandPrefab;
	public GameObject meleeLhandPrefab;

	// Animation clips.
	const string ANIM_IDLE = "Idle01";
	const string ANIM_IDLE_ALERT = "Idle_Alert01";
	const string ANIM_HAPPY = "Happy01";
	const string ANIM_BORED = "Bored01";
	const string ANIM_WALK = "Walk01";
	const string ANIM_WALK_ALERT = "Walk_Alert01";
	const string ANIM_RUN = "Run01";
	const string ANIM_FIRE = "Fire01";
	const string ANIM_MELEE = "Melee01";
	const string ANIM_HIT = "Hit01";
	const string ANIM_HIT_STRONG = "Hit_Strong01";
	const string ANIM_STUN = "Stun01";
	const string ANIM_FREEZE = "Freeze01";
	const string ANIM_SLEEP = "Sleep01";
	const string ANIM_STAND = "Stand01";
	const string ANIM_STAND_ANGRY = "Stand_Angry01";
	const string ANIM_IDLE_DOWN = "Idle_Down01";
	const string ANIM_DEAD = "Dead01";
	const string ANIM_PLACE_BOMB = "Place_Bomb01";

	// A stick pushed less than this is at rest; at walkTreshold or more the player runs.
	const float deadCenterZone = 0.2f;
	const float walkTreshold = 0.9f;
	const float playerGunRange = 40f;
	// Seconds between shots of each gun while the trigger is held.
	readonly float[] fireInterval = { 0.5f, 0.3f, 0.5f, 0.8f, 0.15f };
	// Steps a hit reaction lasts.
	const int hitResetSteps = 25;

	private GunSelectionScript gunSelection;
	private PlayerSFXScript playerSounds;
	private float fireWait;
	private bool isAttacking;
	private bool isMoving;
	private bool isRightHand = true;
	private int hitResetCount;

	void Awake () {
		playerLife = GetComponent<LifeScript>();
		gunSelection = GetComponent<GunSelectionScript>();
		playerSounds = GetComponent<PlayerSFXScript>();
	}

	void FixedUpdate () {
		if(hitResetCount > 0){
			hitResetCount--;
		}
	}

	void Update () {
		if(fireWait > 0){
			fireWait -= Time.deltaTime;
		}
	}

	private void PlayAnim(string clip){
		animation.CrossFade(clip);
	}

	private void PlayAnim(string clip, float speed){
		animation[clip].speed = speed;
		animation.CrossFade(clip);
	}

	private bool isDisabled(){
		return playerLife.isDead || playerLife.isSleeping || playerLife.isEMPhit || playerLife.isFreezehit || isIdleSleeping;
	}

	//---------------------------------------- Player controls

	/// <summary>
	/// The left stick moves the player, walking or running by how far it is pushed; the right stick
	/// turns the aim. Without aim the player faces where it goes.
	/// </summary>
	public void ControlByGamePad(Vector2 leftStick, Vector2 rightStick){
		if(GameDataScript.isControlFunctionsOff || isDisabled()){
			return;
		}

		Vector3 aim = new Vector3(rightStick.x, 0, rightStick.y);
		if(aim.magnitude > deadCenterZone){
			transform.rotation = Quaternion.LookRotation(aim);
		}

		Vector3 move = new Vector3(leftStick.x, 0, leftStick.y);
		float push = Mathf.Clamp(move.magnitude, 0, 1);
		if(push <= deadCenterZone){
			// Stopping ends the walk; other animations play on.
			if(isMoving){
				isMoving = false;
				PlayAnim(ANIM_IDLE);
			}
			return;
		}
		isMoving = true;

		bool isRunning = push >= walkTreshold;
		transform.position = transform.position + move.normalized * (isRunning ? runSpeed : walkSpeed) * Time.deltaTime;
		if(aim.magnitude <= deadCenterZone && !isManualAiming){
			transform.rotation = Quaternion.LookRotation(move);
		}
		PlayAnim(isRunning ? ANIM_RUN : ANIM_WALK);
		playerSounds.PlayFootStep(isRunning ? 0.12f : 0.33f);
	}

	/// <summary>The trigger is held: the player aims and fires at the gun's rate. With no gun (0) it does nothing.</summary>
	public void PerformGunFirePress(){
		if(GameDataScript.isControlFunctionsOff || isDisabled() || gunSelection.selectedGunIndex == 0){
			return;
		}
		isManualAiming = true;
		if(fireWait <= 0){
			fireWait = fireInterval[gunSelection.selectedGunIndex];
			FirePlayerGun();
		}
	}

	/// <summary>The trigger is let go: the next press fires at once.</summary>
	public void PerformGunFireRelease(){
		isManualAiming = false;
		fireWait = 0;
	}

	/// <summary>A melee swing, right hand and left hand in turn.</summary>
	public void PerformAttackPress(){
		if(isAttacking || GameDataScript.isControlFunctionsOff || isDisabled()){
			return;
		}
		isAttacking = true;
		PlayAnim(ANIM_MELEE);
		playerSounds.PlaySwishEffect();
		StartCoroutine(MeleeSwing(isRightHand ? meleeRhandPrefab : meleeLhandPrefab));
		isRightHand = !isRightHand;
	}

	public void PerformAttackRelease(){
		isAttacking = false;
	}

	// The hand lands 0.15 s into the swing, in front of the player, and is gone 0.2 s later.
	IEnumerator MeleeSwing(GameObject handPrefab){
		yield return new WaitForSeconds(0.15f);
		Vector3 handPosition = transform.position + transform.forward * 0.7f + Vector3.up * 1f;
		GameObject hand = Instantiate(handPrefab, handPosition, transform.rotation) as GameObject;
		yield return new WaitForSeconds(0.2f);
		Destroy(hand);
	}

	/// <summary>
	/// One shot of the selected gun and bullet. The round is spent through the gear setting; with
	/// none left the gun clicks dry. The bullet decides the hit: the tranquilizer puts to sleep,
	/// the electro round stuns by EMP, the strong rounds hit harder.
	/// </summary>
	private void FirePlayerGun(){
		int gun = gunSelection.selectedGunIndex;
		GearSetting bullets = GameDataScript.gun1bulletSetting;
		if(gun == 2){
			bullets = GameDataScript.gun2bulletSetting;
		}else if(gun == 3){
			bullets = GameDataScript.gun3bulletSetting;
		}
		int bullet = bullets.isOn ? bullets.getState() : 0;
		bool isTranq = gun == 1 && bullet == 1;

		// Energy and electro rounds draw on the battery; with it spent they fire as plain rounds.
		float discharge = 0;
		if(bullet == 3){
			discharge = gun == 1 ? PlayerBatteryGuageScript.DISCHARGE_GUN1_ENERGY
				: gun == 2 ? PlayerBatteryGuageScript.DISCHARGE_GUN2_ENERGY : PlayerBatteryGuageScript.DISCHARGE_GUN3_ENERGY;
		}else if(gun == 2 && bullet == 2){
			discharge = PlayerBatteryGuageScript.DISCHARGE_GUN2_EMP;
		}
		if(discharge > 0){
			PlayerBatteryGuageScript battery = GetComponent<PlayerBatteryGuageScript>();
			if(battery.isDischarged){
				bullet = 0;
			}else{
				battery.DischargeBatt(discharge);
			}
		}

		bool isSpent = isTranq ? bullets.useTranq(1) : bullets.useBullets(1);
		if(!isSpent){
			playerSounds.PlayDryGun();
			return;
		}

		MissionMonitor.playerGunShots++;
		playerSounds.PlayGunFire(gun, bullet, bullets.isOn);
		PlayAnim(ANIM_FIRE);

		string hitMessage = "BulletHit";
		float damageFactor = 1f;
		if(isTranq){
			hitMessage = "SleepHit";
		}else if(gun == 2 && bullet == 2){
			hitMessage = "EMPHit";
		}else if(bullet == 3){
			// Energy shots hit as three rounds.
			hitMessage = "BulletHitStrong";
			damageFactor = 3f;
		}else if(bullet == 1){
			// The triple shot and the double shot.
			hitMessage = "BulletHitStrong";
			damageFactor = gun == 2 ? 3f : 2f;
		}

		Vector3 origin = headLookPoint.position;
		Fire(new Ray(origin, transform.forward), playerGunRange, gun, hitMessage, damageFactor);
	}

	private void Fire(Ray ray, float range, int gun, string hitMessage, float damageFactor){
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, range)){
			float damage = WeaponDamageSystem.getGunDamage(hit.distance, gun) * damageFactor;
			hit.transform.root.gameObject.SendMessage(hitMessage, damage, SendMessageOptions.DontRequireReceiver);
		}
	}

	//---------------------------------------- NavMesh agent animation and attacks

	public void RunningNM_Agent(){
		PlayAnim(ANIM_RUN);
	}

	public void WalkingNM_Agent(float walkBlend, bool alert){
		PlayAnim(alert ? ANIM_WALK_ALERT : ANIM_WALK, walkBlend);
	}

	public void BoredNM_Agent(){
		PlayAnim(ANIM_BORED);
	}

	public void IdleNM_Agent(bool alert){
		if(isIdleSleeping){
			return;
		}
		PlayAnim(alert ? ANIM_IDLE_ALERT : (isHappy ? ANIM_HAPPY : ANIM_IDLE));
	}

	/// <summary>Civilians carry no gun (gun index 0).</summary>
	public bool IsArmedNM_Agent(){
		return gunSelection.selectedGunIndex > 0;
	}

	/// <summary>Fires along the head's aim, which the agent has turned to its target.</summary>
	public void ShootGunNM_Agent(){
		int gun = gunSelection.selectedGunIndex;
		PlayAnim(ANIM_FIRE);
		playerSounds.PlayGunFire(gun, 0, false);
		Fire(new Ray(headLookPoint.position, headLookPoint.forward), WeaponDamageSystem.getGunRange(gun, playerGunRange), gun, "BulletHit", 1f);
	}

	public void MeleeAttackButNM_Agent(){
		PlayAnim(ANIM_MELEE);
		playerSounds.PlaySwishEffect();
	}

	public void MeleeAttackSoundNM_Agent(){
		playerSounds.PlayMeleeHit(0f);
	}

	//---------------------------------------- Animation messages

	private void HitReaction(string clip){
		hitResetCount = hitResetSteps;
		PlayAnim(clip);
	}

	public void BulletHitAnim(){
		HitReaction(ANIM_HIT);
	}

	public void BulletHitStrongAnim(){
		HitReaction(ANIM_HIT_STRONG);
	}

	public void CannonHitAnim(){
		HitReaction(ANIM_HIT_STRONG);
	}

	public void MeleeHitAnim(){
		HitReaction(ANIM_HIT);
	}

	public void MeleeHitStrongAnim(){
		HitReaction(ANIM_HIT_STRONG);
	}

	public void EMPHitAnim(float speed){
		PlayAnim(ANIM_STUN, speed);
	}

	public void FreezeHitAnim(float speed){
		PlayAnim(ANIM_FREEZE, speed);
	}

	public void BackToIdleAnim(){
		PlayAnim(ANIM_IDLE);
	}

	public void SleepAnim(){
		isIdleSleeping = true;
		PlayAnim(ANIM_SLEEP);
	}

	public void StandAnim(){
		isIdleSleeping = false;
		PlayAnim(ANIM_STAND);
		animation.PlayQueued(ANIM_IDLE);
	}

	/// <summary>Lies down, as the player with too little life does on the loadout screen.</summary>
	public void IdleDownAnim(){
		isIdleSleeping = true;
		PlayAnim(ANIM_IDLE_DOWN);
	}

	/// <summary>Stands up again from lying down.</summary>
	public void StandAngryAnim(){
		isIdleSleeping = false;
		playerLife.wakeUpMessage();
		PlayAnim(ANIM_STAND_ANGRY);
		animation.PlayQueued(ANIM_IDLE);
	}

	public void DeadAnim(float speed){
		PlayAnim(ANIM_DEAD, speed);
	}

	public void PlaceBombAnim(){
		PlayAnim(ANIM_PLACE_BOMB);
	}

	public void PlaceBombDoneAnim(){
		PlayAnim(ANIM_IDLE);
	}

	public void PlaceBombCancelAnim(){
		PlayAnim(ANIM_IDLE);
	}
}
