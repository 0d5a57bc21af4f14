/*
 * Drives a NavMeshAgent cat enemy through patrolling, investigating sounds, alerting and melee
 * attacks, one step per FixedUpdate. Start caches the agent and the LifeScript, state-mark and
 * sound-flag components that FixedUpdate later reads. Each step, FixedUpdate first handles death,
 * sleep, EMP and freeze. It then patrols between points or toward sound flags while scanning for
 * players now and then. Once attacked or alerted, it waits a short delay, drops patrol and chases,
 * reacquires or attacks a target. Timing uses counters decremented once per FixedUpdate, so
 * durations are in physics steps, and static fields share sighting counts and alert state among
 * all cats.
 */
using UnityEngine;

public class BigCatAgentScript : MonoBehaviour {
	
	/// <summary>
	/// Counted in GoToTarget arrivals at a patrol point, not in seconds; see the arrival check in
	/// FixedUpdate.
	/// </summary>
	public int patrolWait = 30; //how long to wait before moving to next point
	public int aimingPanDelay=4;
	
	/// <summary>
	/// Also the distance limit for field of view and the gap beyond which a sighted target is run
	/// at, while the sight raycast itself always reaches 40.
	/// </summary>
	public float visibilityDistance = 10f; //how far raycast goes
	
	public Transform originPatrolPoint;
	public Transform patrolPoint2;
	
	public bool isPatroling = true;
	public bool isOnAlertPursuit=false;
	/// <summary>
	/// When set, Start replaces originPatrolPoint with the cat's own transform and the route never
	/// advances to another point.
	/// </summary>
	public bool isOnOnePosition;

	public bool showDebugTargetTrail = true; //show custom gizmos
	
	
	public float runSpeed = 3.0f;
	private float walkSpeed = 2.0f;
	
	private Vector3 targetLerpValue = Vector3.zero;
	
	private int distanceChkWait = 10;
	
	/// <summary>
	/// Length in steps of each phase of the melee cycle in AttackTarget.
	/// </summary>
	private readonly int melleAttValue = 20;
	
	
	private int melleeAttackPauseCount = 20;
	private readonly int fieldOfViewResetWait = 5;
	private readonly int lookEnemyWait = 20;
	
	/// <summary>
	/// Steps of delay before an alert turns into pursuit; ResetAIPlayer doesn't restore it, so
	/// later alerts skip the delay.
	/// </summary>
	private int attackedWait = 10;
	private bool isOnPursuit = false;
	
	public Transform lookPoint;
	
	public AudioClip grawlSound1;
	public AudioClip grawlSound2;
	public AudioClip attackSound;
	public AudioClip allertSound;
	public ParticleSystem meleeHitEffectPrefab;
	
	
	private NavMeshAgent agent;
	private LifeScript bigCatLife;
		
	private Transform patrolPoint;
	
	//counting num of times idle before changing patrol dest
	private int patrolWaitCount;
	private int fieldOfViewResetCount;
	private int lookEnemyCount;
	
	//target to pursue
	private GameObject targetPlayer;
	private GameObject currentTargetPlayer;
	private NavMeshAgent targetAgent;
	
	private LineRenderer targetTrail;
	
	private float targetDistance;
	
	
	/// <summary>
	/// Toggled on each swing; AttackTarget reads it after toggling to pick the hit strength.
	/// </summary>
	private bool attackSwitch;
	
	private bool isSoundDetected;
	
	//ai state flags
	private AI_StateMarksScript ai_State;
	
	//sound senser tag
	private SoundSensingFlagsScript soundSenseTag;
	
	public bool noAttacking;
	public bool noLooking;

	//animation string names
	private string ANIM_IDLE="Big_Cat_Idle"; 
	private string ANIM_LOOK="Big_Cat_Idle_Look";
	
	private string ANIM_ATTACK1="Big_Cat_Swipe01"; 
	private string ANIM_ATTACK2="Big_Cat_Swipe02";
	
	private string ANIM_BITE="Big_Cat_Bite";
	
	private string ANIM_WALK1="Big_Cat_Walk"; 
	
	private string ANIM_RUN="Big_Cat_Run"; 
	
	private string ANIM_DAMAGE="Big_Cat_Damage";
	
	private string ANIM_DIE_MAN="Big_Cat_Die";
	
	// Global Zombie Targetting reference
	public static Transform globalZombieTarget = null;

	/// <summary>
	/// Shared by every cat: each cat adds one the first time it sights "MainPlayer", and reaching 3
	/// sets isGlobalAllert.
	/// </summary>
	public static int playerSeenCount = 0;
	private bool isPlayerSeen = false;
	public static Vector3 targetLastKnownPosition;
	public static bool isGlobalAllert = false;
		// Use this for initialization
	void Start () {
		// Static, so each cat's Start clears the shared target for all cats.
		globalZombieTarget = null;
		
		agent = this.GetComponent<NavMeshAgent>();
		agent.updateRotation=true;
		agent.updatePosition=true;
		
		bigCatLife = this.GetComponent<LifeScript>();
		
		ai_State = this.GetComponent<AI_StateMarksScript>();
		
		soundSenseTag = this.GetComponent<SoundSensingFlagsScript>();
		
		agent.speed=walkSpeed;
		
		melleeAttackPauseCount = melleAttValue;
		
		if (isOnOnePosition) {
			originPatrolPoint=this.transform;
		}
		patrolPoint = originPatrolPoint;
		patrolWaitCount = patrolWait;
		
		if (showDebugTargetTrail) {
			// The debug line runs from lookPoint to the checked target and is updated in
			// isTargetOnSight; both ends start at lookPoint, so it has no length until a target is
			// checked.
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer>();

			targetTrail.SetPosition(0, lookPoint.position);
			targetTrail.SetPosition(1, lookPoint.position);
			targetTrail.SetWidth(0.01f, 0.01f);
		}
		fieldOfViewResetCount = fieldOfViewResetWait;
		lookEnemyCount = lookEnemyWait;
		
	}
	
	void FixedUpdate () {
		
		//check isSleeping state,to turn on again
		if(!bigCatLife.isSleeping && !agent.enabled){
			agent.enabled=true;
		}
		
		// Dead or sleeping halts the chased player's agent too and disables this agent, which the
		// check above re-enables once isSleeping clears.
		if (bigCatLife.isDead || bigCatLife.isSleeping) {
			if (targetAgent != null) {
				if (targetAgent.enabled) {
					targetAgent.Stop ();
				}
			}
			if(agent.enabled){
				agent.Stop();
				agent.enabled=false;
			}
			return;
		}
		
		// EMP or freeze only halts movement for this step; the agent stays enabled.
		if (bigCatLife.isEMPhit|| bigCatLife.isFreezehit) {
			if (targetAgent != null) {
				if (targetAgent.enabled) {
					targetAgent.Stop ();
				}
			}
			agent.Stop();
			return;
		}
		
		// Being attacked while noAttacking lifts both restrictions and targets the nearest living
		// player.
		if(bigCatLife.isAttacked && noAttacking){
			if(noAttacking){
				noAttacking=false;
			}
			if(noLooking){
				noLooking=false;
			}
			targetPlayer = FindClosestTarget();
		}
		
		if (isPatroling) {
		
			isOnPursuit = false;
			if(!noLooking){
				
				// While a sound is pending, the patrol destination becomes the nearest sound flag,
				// falling back to the origin point.
				if (isSoundDetected == true) {
					GameObject soundSenseTarget = FindClosestSoundSenseFlag ();
					if (soundSenseTarget != null) {
						patrolPoint = soundSenseTarget.transform;
					} else {
						patrolPoint = originPatrolPoint;
					}
					ai_State.showQuestionMark (bigCatLife.headCollider.transform);
				}
				// if haven't set up patrol point from patroling start up point 
				if (patrolPoint == null) {
					//set paratol point to current place 
					patrolPoint = originPatrolPoint;
				}
				
				//if player in current vicinity
				//detect every some frames
				if (lookEnemyCount == 0) {
					// With lookEnemyWait 20, a scan runs, then 20 steps of countdown follow, so
					// scans are 21 steps apart.
					targetPlayer = FindClosestTarget ();
					// FindClosestTarget returns null when no living "Player" exists.
					if (targetPlayer != null && isOnFieldOfView (targetPlayer.transform)) {
						isOnAlertPursuit = true;
						agent.speed = runSpeed;
						GameDataScript.DisableHidingShadows ();
						
						fieldOfViewResetCount = fieldOfViewResetWait;
					}
					lookEnemyCount = lookEnemyWait;
				} else {
					lookEnemyCount--;
				}
			
			}
			
			// GoToTarget returns true at most once every 11 steps while the cat stays at the
			// point, so with patrolWait 30 it takes 31 such returns, roughly 330 steps, before the
			// destination changes.
			if (GoToTarget (patrolPoint)) {
			
				if (patrolWaitCount <= 0) {
				
					// After investigating a sound the cat walks back to the origin point instead
					// of advancing the route.
					if (isSoundDetected == true) {
						//turn off sound detect flag 
						isSoundDetected = false;
						patrolPoint = originPatrolPoint;
						agent.speed = walkSpeed;
					} else if (isOnOnePosition == false) {
					
						// With no second point set, the nearest "PatrolPoint" more than 1.0 away
						// that isn't the current point is picked. If none qualifies, the cat
						// stays.
						if (patrolPoint2 == null) {				
							GameObject nextPatrolPoint = GetNextPatrolPoint ();
							if (nextPatrolPoint != null) patrolPoint = nextPatrolPoint.transform;
						} else {
							// With two points set, the cat shuttles between them.
							if (patrolPoint == originPatrolPoint) {					
								patrolPoint = patrolPoint2;
							} else {
								patrolPoint = originPatrolPoint;
							}
						}				
				
					}
				
					patrolWaitCount = patrolWait;
				} else {
					patrolWaitCount--;
				}
			
			}
			
		}
	
		//Detect Selfie as Target
		if (!noLooking) {
			// Regardless of sight, coming within 0.6 of the main player while patrolling raises
			// the alert; this is skipped when this object is itself named "MainPlayer".
			if(!bigCatLife.isAttacked && !this.name.Equals ("MainPlayer") && isPatroling) {
				float tempPlayerDistance= Vector3.Distance(GameDataScript.mainPlayer.transform.position, this.gameObject.transform.position);
				if(tempPlayerDistance <= 0.6f) {
					isOnAlertPursuit = true;
				}
			}
		}
		
		if (bigCatLife.isAttacked || isOnAlertPursuit) {
		
			agent.speed = runSpeed;
			
			// The alert mark and sound fire once, on the last step of the delay; the return below
			// skips all pursuit logic until attackedWait reaches 0.
			if(attackedWait == 1){
				ai_State.showAllertMark(bigCatLife.headCollider.transform);
				if(!noAttacking && GameDataScript.isSoundOn){
					audio.PlayOneShot(allertSound);
				}	
				GameDataScript.DisableHidingShadows();
			}
			if(attackedWait > 0){
				attackedWait--;
				return;
			}
		
			// Stop resets speed to walking, but the runSpeed assignment above applies again from
			// the next step.
			if(isPatroling){
				isPatroling = false;
				Stop();
			}	
		
			// if no target, then pick one
			if (targetPlayer == null) {	
				targetPlayer = FindClosestTarget();
			}
		
			// if cant see, reacquire
			if(!noLooking){
				// Reacquiring happens once the counter has run out; while the target stays visible
				// the counter keeps running down.
				if(targetPlayer != null && isOnFieldOfView(targetPlayer.transform) == false && fieldOfViewResetCount <= 0){	
					targetPlayer = FindClosestVisibleTarget();
					fieldOfViewResetCount = fieldOfViewResetWait;
				}else{	
					fieldOfViewResetCount--;
				}
			}
		
			// if cant find, then reset back to patrol
			if (targetPlayer == null) {	
				// FindClosestVisibleTarget can return null, which ends the chase here.
				ResetAIPlayer();
				return;
			}
		
			// stop previous target if theres a change
			if (currentTargetPlayer != targetPlayer) {
				// reset previous one
				if (targetAgent != null) {
					// The previously chased player's agent is halted, since AttackTarget steers
					// that agent during knockback.
					if (targetAgent.enabled) {
						targetAgent.Stop ();
					}
					
				}
				currentTargetPlayer = targetPlayer;
			}
		
			// if target is dead, then reset back to patrol
			LifeScript targetLife = targetPlayer.GetComponent<LifeScript>();
			// A dead target resets to patrol for this frame.
			if (targetLife.isDead) {
				ResetAIPlayer();
				return;
			}else{
				// Refreshed every step; AttackTarget moves and stops this agent.
				targetAgent = targetPlayer.GetComponent<NavMeshAgent>();
				if (targetAgent != null) {
					targetAgent.updateRotation=true;
					targetAgent.updatePosition=true;
				}
			}
		
			// if target sighted, go towards
			if (isTargetOnSight(targetPlayer.transform) == true) {
				
				//set this once
				if(targetPlayer.name.Equals ("MainPlayer") && isPlayerSeen == false) {
					if(noAttacking){
						//do nothing
					}else{
						// isPlayerSeen makes each cat count at most one sighting, and a cat with
						// noAttacking never counts.
						isPlayerSeen = true;                      
						playerSeenCount++;
						MissionMonitor.playerTotalSeenCount++; //to check for high score achievements/trophies for mission	
						if(playerSeenCount >= 3) {
							isGlobalAllert = true;
						}
					}
				}
				
				//run after them
				if(Vector3.Distance(this.transform.position, targetPlayer.transform.position) >= visibilityDistance) {
					isOnPursuit = true;
					if(GoToTarget (targetPlayer.transform)) {
					}
				}
			
				if(AgentNavMeshScript.targetLastKnownPosition != targetPlayer.transform){
					AgentNavMeshScript.targetLastKnownPosition = targetPlayer.transform;
				}
				transform.LookAt(AgentNavMeshScript.targetLastKnownPosition);
				
				// attack the target
				if(noAttacking){
					//no attack
				}else if(!AttackTarget()) {
					
					// AttackTarget returns false when the last sight ray hit at 1.2 or farther, so
					// the cat closes in.
					isOnPursuit = true;
					if(GoToTarget (targetPlayer.transform)) {
					}
				}
			}else {
				//can't see? run after them
				isOnPursuit = true;
				if(GoToTarget (targetPlayer.transform)) {
				}
			}
		}
	
	}
	
	/// <summary>
	/// Scans every tagged point on each call, measuring from the cat rather than from the current
	/// destination.
	/// </summary>
	GameObject GetNextPatrolPoint () {
	
		GameObject[] patrolPoints = GameObject.FindGameObjectsWithTag("PatrolPoint");
	
		GameObject closest = null;
	
		var distance = Mathf.Infinity;
		
		foreach(GameObject pPoint in patrolPoints) {
			var diff = Vector3.Distance(pPoint.transform.position, this.transform.position);
			var curDistance = diff;
			if (curDistance < distance && curDistance > 1.0f && pPoint.transform != patrolPoint) {
				closest = pPoint;
				distance = curDistance;
			}
		}
	
		return closest;
	
	}
	
	
	
	/// <summary>
	/// Compares squared distances, which order the same as distances without a square root; every
	/// "Player"-tagged object must carry a LifeScript.
	/// </summary>
	GameObject FindClosestTarget() {
	
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		GameObject closest = null;
	
		float distance = Mathf.Infinity;
	
		Vector3 position = transform.position;
		
		foreach(GameObject player in players) {
			
			Vector3 diff = player.transform.position - position;
			
			float curDistance = diff.sqrMagnitude;
			
			
			LifeScript life = player.GetComponent<LifeScript>();
			
			if (curDistance < distance && !life.isDead) {
				closest = player;
				distance = curDistance;
			}
			
		}
	
		return closest;
	
	}

	/// <summary>
	/// Distance is never compared, so the qualifying player found last by the tag search wins. Each
	/// candidate costs a raycast through isTargetOnSight, which turns lookPoint and overwrites
	/// targetDistance.
	/// </summary>
	GameObject FindClosestVisibleTarget() {
	
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		GameObject closest = null;
	
		float distance = Mathf.Infinity;
	
		Vector3 position = transform.position;
		
		foreach(GameObject player in players) {
			
			Vector3 diff = player.transform.position - position;
			
			float curDistance = diff.sqrMagnitude;
			
			LifeScript life = player.GetComponent<LifeScript>();
			
			
			// check if the dummy is visible
			if (!life.isDead && isTargetOnSight(player.transform) && !player.name.Equals("DummyPlayer")) {
				closest = player;
				distance = curDistance;
			}	
			
		}
	
		return closest;
	
	}
	
	// check if sound detected
	protected GameObject FindClosestSoundSenseFlag() {
		
		// Nearest "SoundFlag"-tagged object by straight distance; flags positioned exactly at the
		// world origin are ignored.
		GameObject[] soundTagFlags = GameObject.FindGameObjectsWithTag("SoundFlag");
		
		GameObject closest = null;
	
		float distance = Mathf.Infinity;
		
		foreach(GameObject soundTagFlag in soundTagFlags) {
			if(soundTagFlag.transform.position != Vector3.zero){
				float curDistance = Vector3.Distance(soundTagFlag.transform.position, transform.position);
				if (curDistance < distance) {
					closest = soundTagFlag;
					distance = curDistance;
				}
			}
		}
	
		return closest;
	
	}
	
	
	/// <summary>
	/// Sets the destination and picks an animation from current speed. Above 2.5 it runs. Between
	/// 0.2 and 2.5 it walks at playback rate min(speed, 1), so 0.6 plays at 0.6. Zero speed with
	/// patrolWaitCount at most 20 plays the look animation; anything else idles.
	/// </summary>
	bool GoToTarget(Transform target) {
		
		if(agent.SetDestination(target.position)) {
			float vel = Mathf.Abs (agent.velocity.magnitude);
			
			if( Mathf.Abs(vel) > 2.5f) {
				RunningAnim();
			}
			else if(vel < 2.5f && vel > 0.2f){
				
				float walkspeed=1.0f;
				
				if(vel < 1.0f){
					walkspeed=vel;
				}
				
				WalkingAnim(walkspeed);
			}
			else if(vel == 0f && patrolWaitCount <= 20) {
				LookAnim();
			}
			else {
				IdleAnim();
			}
			// distanceChkWait drops on every call with a valid destination, near or far. Arrival
			// is therefore reported on the first call within 1.0 once the counter has run out,
			// then at most once every 11 calls while staying there.
			if(agent.remainingDistance <= 1.0f) {
				if (distanceChkWait <= 0) {
					distanceChkWait = 10;
					return true;	
				}
			}
			distanceChkWait--;
		}
		return false;
	}
	
	/// <summary>
	/// Returns to patrol: clears pursuit and the attacked flag, restarts the scan countdown and
	/// halts the agent, leaving patrolPoint as it was.
	/// </summary>
	void ResetAIPlayer() {
	
		lookEnemyCount = lookEnemyWait;
		
		isOnPursuit = false;
		bigCatLife.isAttacked = false;
		isPatroling = true;
	
		isOnAlertPursuit=false;
		
		Stop();
	
	}
	
	void Stop() {
	
		agent.Stop();
		agent.speed=walkSpeed;
		IdleAnim();
	}
	
	/// <summary>
	/// Melee cycle on melleeAttackPauseCount, one step per call while the last sight ray hit within
	/// 1.2. From 20 it counts down to 0, where a swing animation plays. At -20 the hit lands with
	/// effect and sound: 80 after a heavy swing, 40 after a light one. From -20 to -30 the target
	/// is pushed away, and at -30 the count resets to 20. Leaving range resets the count and halts
	/// the target.
	/// </summary>
	bool AttackTarget() {
		
		if (targetDistance < 1.2f) {
			// play attack animation and then really attack the target			
			if(melleeAttackPauseCount == 0){
				if(attackSwitch){
					MeleeAttackHeavyAnim();
					attackSwitch = false;
				}else{
					MeleeAttackLightAnim();
					attackSwitch = true;
				}
			}
			if (melleeAttackPauseCount <= -melleAttValue) {			
				if(melleeAttackPauseCount == -melleAttValue){
					if(!attackSwitch){
						targetPlayer.SendMessage("MeleeHitStrong", 80f);
					}else{
						targetPlayer.SendMessage("MeleeHit", 40f);
					}
					Vector3 particlePos = new Vector3(targetAgent.transform.position.x,targetAgent.transform.position.y+1.0f,targetAgent.transform.position.z);
					 Instantiate(meleeHitEffectPrefab, particlePos, Quaternion.identity);
					MeleeAttackSound();
				}
				if (melleeAttackPauseCount <= -melleAttValue && targetAgent.enabled) {
					// The push destination is the target's position plus its offset from lookPoint
					// times deltaTime×1000; with a 0.02 step that is 20 times the offset.
					targetAgent.SetDestination(targetAgent.transform.position + (targetAgent.transform.position - lookPoint.transform.position) * Time.deltaTime * 1000.0f);
				}
				
				if (melleeAttackPauseCount <= -melleAttValue - 10 ) {
					melleeAttackPauseCount = melleAttValue;
					targetAgent.Stop();
				}
			}
			melleeAttackPauseCount--;
			return true;
		}
		
		melleeAttackPauseCount = melleAttValue;
		targetAgent.Stop();
		
		return false;
	}
	
	/// <summary>
	/// Aims lookPoint 1 unit above the target's pivot and casts a 40-unit ray. It returns true when
	/// the first hit's root object is tagged "Player", which need not be this target. It stores the
	/// hit distance in targetDistance for AttackTarget.
	/// </summary>
	bool isTargetOnSight(Transform target) {
		
		lookPoint.LookAt(new Vector3(target.transform.position.x, target.transform.position.y+1f, target.transform.position.z));
		
		if (showDebugTargetTrail) {
			targetTrail.SetPosition(0, lookPoint.transform.position);
			targetTrail.SetPosition(1, new Vector3(target.transform.position.x, target.transform.position.y+1f, target.transform.position.z));
		}
		
		Ray ray = new Ray(lookPoint.position, lookPoint.forward);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 40.0f)) {
			string hitTag = hit.transform.root.gameObject.tag;
			if (hitTag.Equals("Player")) {
				targetDistance = hit.distance;
				return true;
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Angle at most 170 degrees excludes only targets within 10 degrees of straight behind;
	/// distance must also be within visibilityDistance and the sight ray must hit a player.
	/// </summary>
	bool isOnFieldOfView(Transform target) {
		
		Vector3 direction = target.position - transform.position;
		Vector3 heading = transform.forward;
		float angle = Vector3.Angle(direction, heading);

		float tempPlayerDistance = Vector3.Distance(target.position, this.transform.position);
		
		bool tempIsPlayerOnSight = isTargetOnSight(target);
		
		if ((angle <= 170f) && (tempPlayerDistance <= visibilityDistance) && (tempIsPlayerOnSight == true)) {
			return true;
		} else {
			return false;
		}
	}
	
	// sound detected flag triggered 
	public void SoundSenseMsg(int allertLevel){
		
		// Level 1 sets walking speed and 2 running speed; other levels only set the pending-sound
		// flag.
		isSoundDetected = true;
		if(allertLevel == 1){
			agent.speed = walkSpeed;
		}else if(allertLevel == 2){
			agent.speed = runSpeed;
		}
		
	}
	
	
	/// <summary>
	/// Starts grawlSound2 only when the audio source isn't playing; IdleAnim calls this on every
	/// idle step.
	/// </summary>
	private void playIdleGrowl(){
		if(GameDataScript.isSoundOn){
			if(!audio.isPlaying){
				audio.clip=grawlSound2;
				audio.Play();
			}
			
		}
	}
	
	public void IdleAnim() {
		
		animation.wrapMode=WrapMode.Loop; 
		animation.CrossFade(ANIM_IDLE,0.3f);
		playIdleGrowl();
	}
	
	public void LookAnim() {
		
		animation.wrapMode=WrapMode.Loop; 
		animation.CrossFade(ANIM_LOOK,0.3f);
		// The look animation silences any playing growl.
		audio.Stop();
	}
	
	public void WalkingAnim(float slowdown) {
		animation.wrapMode=WrapMode.Loop;
		animation[ANIM_WALK1].speed =slowdown;
		animation.CrossFade(ANIM_WALK1,0.3f);
		
	}
	
	
	public void RunningAnim() {
		
		animation.wrapMode=WrapMode.Loop; 
		animation[ANIM_RUN].speed=1.3f;
		animation.CrossFade(ANIM_RUN,0.3f);
		
	}
	
	
	public void MeleeAttackLightAnim() {
		
		animation.wrapMode=WrapMode.Once; 
		animation[ANIM_ATTACK1].speed =1f;
		animation.CrossFade(ANIM_ATTACK1, 0.3f);
		// Passes the cat's position to soundSenseTag.placetagHGun2 on each swing.
		soundSenseTag.placetagHGun2(transform.position);
		if(GameDataScript.isSoundOn){
			audio.PlayOneShot(grawlSound1);
		}
		
	}
	public void MeleeAttackHeavyAnim() {
		
		animation.wrapMode=WrapMode.Once; 
		animation[ANIM_ATTACK2].speed =1f;
		animation.CrossFade(ANIM_ATTACK2, 0.3f);
		soundSenseTag.placetagHGun2(transform.position);
		if(GameDataScript.isSoundOn){
			audio.PlayOneShot(grawlSound1);
		}
		
	}
	
	public void MeleeAttackSound() {

		if(GameDataScript.isSoundOn){
			audio.PlayOneShot(attackSound);
		}
	}
	
	public void PlayerGotHit(){
	}
	
	/// <summary>
	/// Stops other clips and plays damage at normal speed; the stronger hit reactions below play it
	/// at 0.3 speed.
	/// </summary>
	public void BulletHitAnim() {
		
		animation.wrapMode=WrapMode.Once; 
		animation.Stop();
		animation[ANIM_DAMAGE].speed =1f;
		
		animation.Play(ANIM_DAMAGE);
		PlayerGotHit();
	}
	public void BulletHitStrongAnim() {
		
		animation.wrapMode=WrapMode.Once; 
		animation[ANIM_DAMAGE].speed =0.3f;
		animation.Play(ANIM_DAMAGE);
		PlayerGotHit();

	}
	
	public void CannonHitAnim() {
		
		animation.wrapMode=WrapMode.Once; 
		animation[ANIM_DAMAGE].speed =0.3f;
		
		animation.Play(ANIM_DAMAGE);
		PlayerGotHit();
		
	}
	
	public void MeleeHitAnim() {
		
		animation.wrapMode=WrapMode.Once; 
		animation.Stop();
		animation[ANIM_DAMAGE].speed =0.3f;
		animation.Play(ANIM_DAMAGE);
		// After the damage clip, idle is queued to loop.
		animation[ANIM_IDLE].wrapMode=WrapMode.Loop; 
		animation.PlayQueued(ANIM_IDLE);
		
		PlayerGotHit();
		
	}
	public void MeleeHitStrongAnim() {
		
		animation.wrapMode=WrapMode.Once; 
		animation.Stop();
		animation[ANIM_DAMAGE].speed =0.3f;
		animation.Play(ANIM_DAMAGE);
		animation[ANIM_IDLE].wrapMode=WrapMode.Loop; 
		animation.PlayQueued(ANIM_IDLE);
		PlayerGotHit();
		
	}
	
	public void EMPHitAnim(float speed) {
		
		animation.wrapMode=WrapMode.Once; 
		animation.Stop();
		animation[ANIM_DAMAGE].speed =speed;
		animation.Play(ANIM_DAMAGE);
		
		PlayerGotHit();
		
	}
	public void DeadAnim(float speed) {
		
		animation.wrapMode=WrapMode.Once; 
		animation[ANIM_DIE_MAN].speed =speed;
		animation.Play(ANIM_DIE_MAN);
		
	}
	
	/// <summary>
	/// Sleeping reuses the bullet-hit reaction.
	/// </summary>
	public void SleepAnim() {
		BulletHitAnim();
	}
	

}
