/*
 * Drives a tank from FixedUpdate as a tick-counted state machine. It patrols between points or
 * toward heard sounds, and switches to pursuit when a target is seen, comes very close, or any
 * part is damaged. While pursuing, it yaws the turret, starts machine-gun and cannon bursts, and
 * steers a NavMeshAgent. Separate MachineLifeScript parts gate this: a dead engine or track halts
 * the tank for good and releases its crew, and EMP hits freeze movement or restart the cannon
 * reload. Sightings of the main player feed static counters shared by all instances.
 */
using UnityEngine;
using System.Collections;

public class TankAgentScript : MonoBehaviour
{
	/// <summary>
	/// Counted in confirmed arrivals, not ticks: a countdown of 30 needs 31 true returns from
	/// GoToTarget, and each of those takes at least 11 calls, so roughly 341 physics ticks at a
	/// point.
	/// </summary>
	public int patrolWait = 30;
	public float aimingPanSpeed = 4f;
	public Transform originPatrolPoint;
	public Transform patrolPoint2;
	public MachineLifeScript turretLife;
	public MachineLifeScript leftTrackLife;
	public MachineLifeScript rightTrackLife;
	public MachineLifeScript engineLife;
	public MachineLifeScript bodyLife;
	public Transform gunPoint;
	public Transform gunFireTrail;
	public Transform cannonPoint;
	public GameObject cannonShellPrefab;
	public ParticleSystem hitObjectEffect;
	public ParticleSystem bloodEffect;
	public ParticleSystem metalHitEffect;
	public bool isRunning = false;
	public bool isOnAlertPursuit = false;
	public bool isPatroling = true;
	public bool isOnOnePosition = false;
	public bool noAttacking = false;
	public bool noLooking = false;
	
	private string targetTagName = "Player";
	public Transform lookPoint;
	public bool showDebugTargetTrail = true; 
	public float walkSpeed = 1;
	public float runSpeed = 3;
	/// <summary>
	/// Offsets added to a non-tank target's position to pick the stand-off spot; with the defaults
	/// (-10, -10), a target at (45,0,45) becomes the destination (35,0,35), and tank targets get
	/// twice this offset.
	/// </summary>
	public float posXChar = -10f;
	public float posZChar = -10f;
	private bool isAttacked = false;
	private bool isOnPursuit = false;
	public float visibilityDistance = 10f;
	public float gunRange = 10f;
	public float cannonRange = 20f;
	public GameObject leftTrack;
	public GameObject rightTrack;
	public GameObject turretHead;
	public GameObject cannonY;
	public GameObject gunY;
	private Animator leftTrackanimator;
	private Animator rightTrackanimator;
	public AudioClip tankEngineSound;
	public AudioClip tankCannonSound;
	public AudioClip tankGunSound;
	public AudioClip allertSound;
	
	public AudioSource tracksAudio;
	public float cannonAccuracy = 2f;
	public int cannonLoadingInterval = 150;
	public float shellExplodeDelay = 1.2f;
	public float shellRange = 2f;
	public int tankOperators = 5;
	public GameObject enemyOperator1;
	public GameObject enemyOperator2;
	public GameObject enemyOperator3;
	public GameObject enemyOperator4;
	public GameObject enemyOperator5;
	
	private float evadeXZvalue = 1f;
	private NavMeshAgent agent;
	private Transform patrolPoint;
	private int patrolWaitCount;
	private Vector3 targetLerpValue = Vector3.zero;
	/// <summary>
	/// Arrival debounce shared by every GoToTarget call regardless of target: it must count down
	/// from 10 before an arrival is reported, so true comes back at most once per 11 calls.
	/// </summary>
	private int distanceChkWait = 10;
	private readonly int fieldOfViewResetWait = 5;
	private int fieldOfViewResetCount;
	private readonly int lookEnemyWait = 20;
	private int lookEnemyCount;
	/// <summary>
	/// Reaction delay in ticks before an attacked or alerted tank leaves patrol; hiding shadows are
	/// disabled on the tick it reads 1.
	/// </summary>
	private int attackedWait = 10;
	
	private GameObject targetPlayer;
	private GameObject currentTargetPlayer;
	private GameObject mainPlayer;
	private NavMeshAgent targetAgent;
	private LineRenderer targetTrail;
	private float targetDistance;
	private bool attackSwitch;
	/// <summary>
	/// Ticks between machine-gun shots within a burst: counting down from 8 and firing at 0 gives
	/// one shot every 9th tick, so a 55-tick burst yields about six shots.
	/// </summary>
	private int gunShootInterval = 8;
	private int cannonShootInterval = 150;
	private bool isSoundDetected;
	private AI_StateMarksScript ai_State;
	private SoundSensingFlagsScript soundSenseTag;
	private bool isPlayerSeen;
	/// <summary>
	/// Static, so sightings from every tank add up; the third sets isGlobalAllert.
	/// </summary>
	public static int playerSeenCount = 0;
	public static bool isGlobalAllert;
	/// <summary>
	/// Latches at 2 once a running-level sound is heard, so later level-1 messages no longer slow
	/// the tank to walking speed.
	/// </summary>
	private int soundAllertLevel;
	private int gunShootingCount;
	private int cannonShootingCount;
	
	/// <summary>
	/// Requires lookPoint, leftTrack, rightTrack and the NavMeshAgent, AI_StateMarksScript and
	/// SoundSensingFlagsScript components to exist, since each is dereferenced here or every tick.
	/// </summary>
	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		agent.updatePosition = true;
		ai_State = GetComponent<AI_StateMarksScript>();
		soundSenseTag = GetComponent<SoundSensingFlagsScript>();
		agent.speed = walkSpeed;
		mainPlayer = GameDataScript.mainPlayer;
		// A tank tagged "Player" fights objects tagged "Body"; any other tank hunts
		// "Player"-tagged objects, and this tag drives every target search and sight check.
		if(this.tag.Equals("Player")) {
			targetTagName = "Body";
		}
		else{
			targetTagName = "Player";
		}
		// A stationary tank uses its own transform as its post, so patrolling always sends it to
		// where it already stands.
		if(isOnOnePosition) {
			originPatrolPoint = transform;
		}
		patrolPoint = originPatrolPoint;
		patrolWaitCount = patrolWait;
		if(showDebugTargetTrail) {
			//add linerenderer
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer>();
			targetTrail.SetPosition(0, lookPoint.position);
			targetTrail.SetPosition(1, lookPoint.position);
			targetTrail.SetWidth(0.01f, 0.01f);
		}
		fieldOfViewResetCount = fieldOfViewResetWait;
		lookEnemyCount = lookEnemyWait;
		leftTrackanimator = leftTrack.GetComponent<Animator>();
		rightTrackanimator = rightTrack.GetComponent<Animator>();
		 
		if(isRunning) {
			playIdleEngine(true);
		}
		// Starting at the full loading interval makes the first cannon shot wait a complete
		// reload.
		cannonShootInterval = cannonLoadingInterval;
	}
	
	void FixedUpdate ()
	{
		if(!isRunning) {
			return;
		}
		// Engine loss stops the engine sound as well as motion; disabling the agent makes this
		// branch run StopTracksPermanently only once.
		if(engineLife.isDead) { // TANK DISABLED!!
			if( targetAgent != null && targetAgent.enabled) {
				targetAgent.Stop ();

			}
			if(agent.enabled) {
				agent.Stop ();
				agent.enabled = false;
				playIdleEngine(false);
				StopTracksPermanently();
			}
			agent.speed = 0f;
			return;
		}
		// Track loss immobilizes the tank and wrecks it like engine loss, but leaves the engine
		// sound playing.
		if(leftTrackLife.isDead || rightTrackLife.isDead) {
			if(agent.enabled) {
				agent.Stop ();
				agent.enabled = false;
				StopTracksPermanently();
			}
			agent.speed = 0f;
			return;
		}
		// Damage to any part wakes a passive tank; body damage only counts when noAttacking is
		// set, and both passive flags are cleared so it can look and fire from now on.
		if(engineLife.isAttacked || turretLife.isAttacked || leftTrackLife.isAttacked || rightTrackLife.isAttacked || engineLife.isAttacked || (bodyLife.isAttacked && noAttacking)) {
			if(noAttacking) {
				noAttacking = false;
			}
			if(noLooking) {
				noLooking = false;
			}
			targetPlayer = FindClosestTarget();
			isAttacked = true;
		}
				
		if(isPatroling){
			isOnPursuit = false;
			if(!noLooking) {
				// While a sound is pending, the destination is re-aimed every tick at the nearest
				// sound flag, falling back to the origin point when no flag qualifies.
				if(isSoundDetected) {
					#region closest soundsensingflag destination
					GameObject sensingFlag = FindClosestSoundSenseFlag();
					if(sensingFlag != null) {
						patrolPoint = sensingFlag.transform;
					} else {
						patrolPoint = originPatrolPoint;
					}
					ai_State.showQuestionMark(lookPoint.transform);
					#endregion
				}
				if(patrolPoint == null) {
					patrolPoint = originPatrolPoint;
				}
					//if enemy within vision,chase
				if(lookEnemyCount == 0 && turretHead != null) {
					targetPlayer = FindClosestTarget();
					if(targetPlayer != null && isOnFieldOfView(turretHead.transform, targetPlayer.transform)) {
	
						isOnAlertPursuit = true;
						agent.speed = runSpeed;
						GameDataScript.DisableHidingShadows();
						fieldOfViewResetCount = fieldOfViewResetWait;
					}
					lookEnemyCount = lookEnemyWait;
				} else {
					lookEnemyCount--;
				}
				
			}
			
				
			//normal patrol
			
			if(GoToTarget(patrolPoint, false)) {
				//if wait count hits zero,switch position
				if(patrolWaitCount <= 0)
				{
					//switch to second position
					if(isSoundDetected) {
						isSoundDetected = false;
						patrolPoint = originPatrolPoint;
						agent.speed = walkSpeed;
					}
					else if(!isOnOnePosition) {
						// Without a second point, the tank hops to the nearest other PatrolPoint
						// more than 1 unit away; if none exists, patrolPoint stays unchanged.
						if(patrolPoint2 == null)
						{
							GameObject nextPatrolPoint = GetNextPatrolPoint();
							if(nextPatrolPoint != null) patrolPoint = nextPatrolPoint.transform;
						}
						else if(patrolPoint == originPatrolPoint)
						{
							patrolPoint = patrolPoint2;
						}
						else
						{
							patrolPoint = originPatrolPoint;
						}
					}
					
					patrolWaitCount = patrolWait;
				}
				else
				{
					patrolWaitCount--;
				}
			}
		}
		
		// A patrolling tank within 0.6 units of the main player goes on alert even without sight.
		if(!noLooking && !isAttacked && !name.Equals("MainPlayer")) {
			float playerAimDistance = Vector3.Distance(mainPlayer.transform.position, gameObject.transform.position);
			if(isPatroling && playerAimDistance <= 0.6f) {
				isOnAlertPursuit = true;
			}
		}	
		//if target detected or attacked, go to these target
		if(isAttacked || isOnAlertPursuit){
			agent.speed = runSpeed;
			if(attackedWait == 1) {
				GameDataScript.DisableHidingShadows();
			}
			// Returning here skips the gun and cannon countdowns and the engine update for these
			// ticks.
			if(attackedWait > 0) {
				attackedWait--;
				return;
			}
			// Leaving patrol happens once, halting the current route and dropping to walk speed
			// before pursuit sets its own destination.
			if(isPatroling) {
				isPatroling = false;
				Stop ();
			}
	
			if((targetPlayer == null))
			{
				targetPlayer = FindClosestTarget();
			}
			//if not on field of view, switch to closest on turret field of view
			if(!noLooking && turretHead != null && targetPlayer != null) {
				// A lost line of view is tolerated for fieldOfViewResetWait ticks before the
				// target is replaced with one that is visible now, which may be null and end the
				// pursuit.
				if(!isOnFieldOfView(turretHead.transform, targetPlayer.transform) && fieldOfViewResetCount <= 0) {
					targetPlayer = FindClosestVisibleTarget();
					fieldOfViewResetCount = fieldOfViewResetWait;
				} else {
					fieldOfViewResetCount--;
				}
			}
			if(targetPlayer == null) {
				ResetAIPlayer();
				return;
			}
			// Switching targets halts the old target's agent, which was set to update itself
			// below.
			if(currentTargetPlayer != targetPlayer) {
				if(targetAgent != null && targetAgent.enabled) {
					targetAgent.Stop();
				}
				currentTargetPlayer = targetPlayer;
			}
			// Every target must carry a LifeScript; a dead target drops the tank back to patrol.
			LifeScript targetLifeScript = targetPlayer.GetComponent <LifeScript>();
			if(targetLifeScript.isDead) {
				ResetAIPlayer();
				return;
			} else {
				targetAgent = targetPlayer.GetComponent<NavMeshAgent>();
				if(targetAgent != null) {
					targetAgent.updateRotation = true;
					targetAgent.updatePosition = true;
				}
				
			}
			
			if(isTargetOnSight(targetPlayer.transform)) {
				//-----allert main player if seen----
				if(targetPlayer.name.Equals("MainPlayer") && !isPlayerSeen && !noAttacking) {
					isPlayerSeen = true;
					playerSeenCount++;
					MissionMonitor.playerTotalSeenCount++;
					if(playerSeenCount >= 3) {
						isGlobalAllert = true;
					}
					ai_State.showAllertMark(lookPoint.transform);
					if(GameDataScript.isSoundOn) {
						audio.PlayOneShot(allertSound);
					}
				}
				if(AgentNavMeshScript.targetLastKnownPosition != targetPlayer.transform) {
					AgentNavMeshScript.targetLastKnownPosition = targetPlayer.transform;
				}
				//target is on sight
				if(turretHead != null) {
					// An EMP-hit turret cannot aim, and its cannon reload restarts from the full
					// interval every tick it stays hit.
					if(turretLife.isEMPhit) {
						cannonShootInterval = cannonLoadingInterval;
					} else {
						// Zero serves as the unset marker, so the first aim starts its pan from
						// the cannon position instead of the world origin.
						if(targetLerpValue == Vector3.zero) {
							targetLerpValue = cannonPoint.transform.position;
						}
						// Each tick moves the aim point a fraction deltaTime × aimingPanSpeed
						// toward the target; only yaw changes because the turret's own height is
						// kept.
						targetLerpValue = Vector3.Lerp(targetLerpValue, targetPlayer.transform.position, Time.deltaTime * aimingPanSpeed);
						turretHead.transform.LookAt(new Vector3(targetLerpValue.x, turretHead.transform.position.y, targetLerpValue.z));
					}
				}
				float distance;
				if(!noAttacking) {
					distance = Vector3.Distance(transform.position, targetPlayer.transform.position);
					//gun
					if(distance <= gunRange && tankOperators >= 3) {
						// The pitch is read before LookAt, so it is last tick's pitch. eulerAngles
						// reports 0–360, so only pitches from 0 up to 13 degrees allow firing.
						float gunY_xrotation = gunY.transform.rotation.eulerAngles.x;
						bool gunYaim = isOnFieldOfView(gunY.transform, targetPlayer.transform, 45f);
						//only attack exact aim
						if(gunYaim) {
							// This local shadows the tank's own agent; the target's agent height
							// puts the aim at 65% of its height.
							NavMeshAgent agent = targetPlayer.GetComponent<NavMeshAgent>();
							float height = agent.height * 0.65f;
							gunY.transform.LookAt(new Vector3(targetPlayer.transform.position.x, targetPlayer.transform.position.y + height , targetPlayer.transform.position.z));
							if(gunY_xrotation < 13f) {
								MachineGunAttack();
							}
							
				        } else {
				        	gunShootingCount = 0;
				        }
		        	} 
				
				
					//cannon
					if(distance <= cannonRange && distance > 10f && tankOperators >= 2 && cannonY != null) { //min range is 10 meters
						float cannonY_xrotation = cannonY.transform.localRotation.eulerAngles.x;
						bool cannonYaim = isOnFieldOfView(cannonY.transform, targetPlayer.transform, 45f);
						
						//only attack exact aim
						if(cannonYaim && !turretLife.isEMPhit) {
							CannonAttack();
						}
		        	} else {
					// Outside the cannon window, the cannon burst is cancelled, the gun burst is
					// cancelled too once beyond gun range, and the tank keeps pursuing.
					cannonShootingCount = 0;
					if(distance > gunRange) gunShootingCount = 0;
						isOnPursuit = true;
					}
					if(GoToTarget(targetPlayer.transform)){ //go to target, when arrived, attack
					}
				}
			} else {
				// Without sight, the tank drives to the target's exact position instead of the
				// offset stand-off spot, while the turret keeps tracking.
				isOnPursuit = true;
				if(GoToTarget(targetPlayer.transform, true)) {
				}
				if(turretLife.isEMPhit) {
					cannonShootInterval = cannonLoadingInterval;
				} else if (turretHead != null){
					targetLerpValue = Vector3.Lerp(targetLerpValue, targetPlayer.transform.position, Time.deltaTime * aimingPanSpeed);
					turretHead.transform.LookAt(new Vector3(targetLerpValue.x, turretHead.transform.position.y, targetLerpValue.z));
				}
			}
		}
		
		// Bursts keep running after aiming stops: each attack call only resets the remaining burst
		// length to 55 ticks.
		if(gunShootingCount > 0) {
			if(gunShootInterval == 0) {
				float randMin = 0.05f;
				fireRandomShot(gunPoint, -randMin, randMin);
				if(turretHead != null) {
					turretHead.audio.PlayOneShot(tankGunSound);
				}
				soundSenseTag.placetagHGun2(transform.position);
				gunShootInterval = 8;	
			} else {
				gunShootInterval--;
			}
			gunShootingCount--;
		}
			
		// cannonShootingCount lasts 55 ticks but the reload is 150 by default, so the cannon only
		// fires if aim is held long enough for CannonAttack to keep refreshing the count.
		if(cannonShootingCount > 0) {
			if(cannonShootInterval == 0) {
				// Returning here also skips tankEngineUpdate for this tick.
				if(turretHead == null) {
					return;
				}
				float randMin = 0.05f;
				StartCoroutine(ShowCannonMuzzleFlash(targetDistance));
				if(turretHead != null) {
					turretHead.audio.PlayOneShot(tankCannonSound);
				}
				// No projectile flies: the shell spawns at the target's position plus a random x
				// and z offset within ±cannonAccuracy.
				Vector3 pos = targetPlayer.transform.position;
				//fire cannon shell
				pos.x += Random.Range(-cannonAccuracy, cannonAccuracy);
				pos.z += Random.Range(-cannonAccuracy, cannonAccuracy);
				GameObject cannonShell = (GameObject)Instantiate(cannonShellPrefab, pos, Quaternion.identity);
				C4EBombScript c4Bomb = cannonShell.GetComponent<C4EBombScript>();
				//modify explode duration based on distance
				float calcDelay = shellExplodeDelay * (targetDistance / cannonRange);
				c4Bomb.timeTickSec = calcDelay * 2f;
				c4Bomb.bombRange = shellRange;
				soundSenseTag.placetagHGun2(transform.position);
				cannonShootInterval = cannonLoadingInterval;
			} else {
				cannonShootInterval--;
			}
			cannonShootingCount--;
			//solve bug where AI stop following main player after a long run
			if(targetPlayer != null && !targetPlayer.tag.Equals(targetTagName)) {
				targetPlayer = null;
			}
		}
		
		tankEngineUpdate();
	}
	
	private IEnumerator RunShoutSound(float sec) {
		yield return new WaitForSeconds(sec);
		if(GameDataScript.isSoundOn && !audio.isPlaying) {
			audio.PlayOneShot(tankGunSound);
		}
	}
	
	/// <summary>
	/// Stretches the trail along its z axis to the given length for 0.04 seconds, then shrinks and
	/// hides it.
	/// </summary>
	private IEnumerator ShowGunMuzzleFlash(float distance) {
		//show gun trail
		gunFireTrail.localScale = new Vector3(0.1f, 0.1f, distance);
		gunPoint.gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.04f);
		//hide gun trail
		gunFireTrail.localScale = new Vector3(0.3f, 0.3f, 0.1f);
		gunPoint.gameObject.SetActiveRecursively(false);
	}
	
	private IEnumerator ShowCannonMuzzleFlash(float distance) {
		cannonPoint.gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.04f);
		cannonPoint.gameObject.SetActiveRecursively(false);
	}
	
	
	private void CannonAttack() {
		cannonShootingCount = 55;
	}
	
	private void MachineGunAttack() {
		gunShootingCount = 55;
	}
	
	/// <summary>
	/// Runs once, when the agent is disabled: it stops the track animation, releases the crew,
	/// marks the whole tank dead and adds a 100-mass Rigidbody so physics moves the wreck from then
	/// on.
	/// </summary>
	private void StopTracksPermanently() {
		if(leftTrackanimator != null) {
			leftTrackanimator.SetBool("running", false);
		}
		if(rightTrackanimator != null) {
			rightTrackanimator.SetBool("running", false);
		}
		unloadTankOperators();
		LifeScript tankLifeScript = gameObject.GetComponent<LifeScript>();
		tankLifeScript.isDead = true;
		Rigidbody wreckRigidbody = gameObject.AddComponent<Rigidbody>();
		wreckRigidbody.mass = 100f; 
	}
	
	/// <summary>
	/// All five crew objects appear at the same spot, 2 units along x and z from the tank, and are
	/// set to respond to major alerts.
	/// </summary>
	private void unloadTankOperators() {
		float xValue = 2f;
		float zValue = 2f;
		if(enemyOperator1 != null) {
			enemyOperator1.transform.position = new Vector3(transform.position.x + xValue, transform.position.y, transform.position.z + zValue);
			enemyOperator1.SetActive(true);
			AgentNavMeshScript agentNavMesh = enemyOperator1.GetComponent<AgentNavMeshScript>();
			agentNavMesh.ignoreMajorAllert = false;
		}
		if(enemyOperator2 != null) {
			enemyOperator2.transform.position = new Vector3(transform.position.x + xValue, transform.position.y, transform.position.z + zValue);
			enemyOperator2.SetActive(true);
			AgentNavMeshScript agentNavMesh = enemyOperator2.GetComponent<AgentNavMeshScript>();
			agentNavMesh.ignoreMajorAllert = false;
		}
		if(enemyOperator3 != null) {
			enemyOperator3.transform.position = new Vector3(transform.position.x + xValue, transform.position.y, transform.position.z + zValue);
			enemyOperator3.SetActive(true);
			AgentNavMeshScript agentNavMesh = enemyOperator3.GetComponent<AgentNavMeshScript>();
			agentNavMesh.ignoreMajorAllert = false;
		}
		if(enemyOperator4 != null) {
			enemyOperator4.transform.position = new Vector3(transform.position.x + xValue, transform.position.y, transform.position.z + zValue);
			enemyOperator4.SetActive(true);
			AgentNavMeshScript agentNavMesh = enemyOperator4.GetComponent<AgentNavMeshScript>();
			agentNavMesh.ignoreMajorAllert = false;
		}
		if(enemyOperator5 != null) {
			enemyOperator5.transform.position = new Vector3(transform.position.x + xValue, transform.position.y, transform.position.z + zValue);
			enemyOperator5.SetActive(true);
			AgentNavMeshScript agentNavMesh = enemyOperator5.GetComponent<AgentNavMeshScript>();
			agentNavMesh.ignoreMajorAllert = false;
		}
	}
	
	/// <summary>
	/// Each component of the muzzle's forward vector gets independent jitter in [min, max]. A shot
	/// that hits nothing in 1000 units produces no effect and no trail.
	/// </summary>
	private void fireRandomShot(Transform origin, float min, float max) {
		Vector3 shotDirection = origin.forward;
		shotDirection.x += Random.Range(min, max);
		shotDirection.y += Random.Range(min, max);
		shotDirection.z += Random.Range(min, max);
		Ray shot = new Ray(origin.position, shotDirection);
		RaycastHit hit;
		if (Physics.Raycast(shot, out hit, 1000)) {
			float dmg = WeaponDamageSystem.getGunDamage(hit.distance, GearSetting.GEAR4);
			string tag = hit.transform.gameObject.tag;
			// Only hits on the current target tag or "PlayerHead" deal damage to the hit object's
			// root; hits on layer 13 show the metal effect instead of blood.
			if(tag.Equals(targetTagName) || tag.Equals("PlayerHead")) {
				hit.transform.root.SendMessage("BulletHitStrong", dmg, SendMessageOptions.DontRequireReceiver);
				//metal or non metal hit
				if(hit.transform.gameObject.layer == 13) {
					Instantiate(metalHitEffect,  hit.point, Quaternion.identity);
				} else {
					Instantiate(bloodEffect,  hit.point, Quaternion.identity);
				}
			//walls that has energy shield are immuneated
			} else if(tag.Equals("EnergyShield")) {
				Instantiate(metalHitEffect,  hit.point, Quaternion.identity);
			} else if(tag.Equals("DObjects")) {
				hit.transform.SendMessage("ObjectBreakHit", dmg, SendMessageOptions.DontRequireReceiver);
				Instantiate(hitObjectEffect,  hit.point, Quaternion.identity);
			//if hit a wall or other objects
			} else {
				Instantiate(hitObjectEffect,  hit.point, Quaternion.identity);
			}
			// Twice the hit distance is passed as the trail length.
			StartCoroutine(ShowGunMuzzleFlash(hit.distance * 2f));
		}
	}
	
	private GameObject GetNextPatrolPoint () 
	{
		GameObject[] patrolPoints = GameObject.FindGameObjectsWithTag("PatrolPoint");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		foreach(GameObject point in patrolPoints)
		{
			float curDistance = Vector3.Distance(point.transform.position, transform.position);
			if(curDistance < distance && curDistance > 1f && point.transform != patrolPoint)
			{
				closest = point;
				distance = curDistance;
			}
		}
		return closest;
	}
	

	/// <summary>
	/// Each tagged object must have a LifeScript. Stealth is stripped from every target within 15
	/// units as a side effect, even ones that are not chosen; dead targets are never returned.
	/// </summary>
	private GameObject FindClosestTarget () 
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag(targetTagName);
		GameObject closest = null;
		float distance = Mathf.Infinity;
		foreach(GameObject target in targets)
		{
			float curDistance = Vector3.Distance(target.transform.position, transform.position);
			LifeScript targetLife = target.GetComponent<LifeScript>();
			//if stealth mode, force him to shows, if it is close enough
			if(targetLife.isStealth && curDistance <= 15f) {
				targetLife.isStealth = false;
			}
			if(curDistance < distance && !targetLife.isDead)
			{
				closest = target;
				distance = curDistance;
			}
		}
		return closest;
	}
	
	
	/// <summary>
	/// Dead targets, targets out of sight, and the objects named "DummyPlayer" and "DummyBody" are
	/// excluded. Each candidate calls isTargetOnSight, which turns lookPoint and overwrites
	/// targetDistance.
	/// </summary>
	private GameObject FindClosestVisibleTarget () 
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag(targetTagName);
		GameObject closest = null;
		float distance = Mathf.Infinity;
		foreach(GameObject target in targets)
		{
			float curDistance = Vector3.Distance(target.transform.position, transform.position);
			LifeScript targetLife = target.GetComponent<LifeScript>();
			if(!targetLife.isDead && isTargetOnSight(target.transform) && !target.name.Equals("DummyPlayer") && !target.name.Equals("DummyBody")) {
				closest = target;
				distance = curDistance;
			}
		}
		return closest;
	}
	#region sound sense
	protected GameObject FindClosestSoundSenseFlag () 
	{
		GameObject[] soundFlags = GameObject.FindGameObjectsWithTag("SoundFlag");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		foreach(GameObject flag in soundFlags)
		{
			// Flags sitting exactly at the world origin are skipped.
			if(flag.transform.position != Vector3.zero) {
				float curDistance = Vector3.Distance(flag.transform.position, transform.position);
				if(curDistance < distance)
				{
					closest = flag;
					distance = curDistance;
				}
			}
		}
		return closest;
	}
	#endregion
	
	
	/// <summary>
	/// Returns true only on a debounced arrival. False means no target, a disabled or EMP-frozen
	/// tank, a failed SetDestination, or still travelling; callers use true to advance patrol.
	/// </summary>
	private bool GoToTarget (Transform target, bool isPrecise = false) 
	{
		if(target == null) return false;
		if(leftTrackLife.isDead || rightTrackLife.isDead || engineLife.isDead) return false;
		
		if(engineLife.isEMPhit || rightTrackLife.isEMPhit || leftTrackLife.isEMPhit){ //disable on emp hit
			if(targetAgent != null && targetAgent.enabled) {
				targetAgent.Stop ();

			}
			agent.Stop ();
			return false;
		}
		//check if target is player or sound sense flag
		Vector3 destination = target.position;
		// Sound flags keep whatever stopping distance was last set and get no offset; patrol
		// points use a 10-unit stopping distance.
		if(target.tag.Equals("SoundFlag")) {
		} else if(target.tag.Equals("PatrolPoint")) {
			agent.stoppingDistance = 10f;
		} else if(target.name.Contains("AI_Sherman") || target.name.Contains("AI_Panzer")) {
			//lower stopping distance for tank to tank battle
			agent.stoppingDistance = 1f;
			destination.x += posXChar * 2f;
			destination.z += posZChar * 2f;
		} else {
			agent.stoppingDistance = 10; //reset to original distance
			//set to exact x position
			destination.x += posXChar;
			//set to exact z position
			destination.z += posZChar;
		}
		// Precise mode drops the offset but keeps the stopping distance chosen above.
		if(isPrecise) {
			destination = target.position;
		}
		//keep it in boundary
		if(destination.x > 58) destination.x = 50;
		if(destination.x < -58) destination.x = -50;
		if(destination.z > 58) destination.z = 50;
		if(destination.z < -58) destination.z = -50;
		
		if(agent.SetDestination (destination)) {
			//check if target is arrived, if so REset, for sound sense we need this to move on
			if(agent.remainingDistance <= agent.stoppingDistance && distanceChkWait <= 0)
			{
				distanceChkWait = 10;
				return true;
			}
			else
			{
				distanceChkWait --;
			}
		}

		
		return false;
	}
	
	private void tankEngineUpdate() {
		//if not moving
		float absVelocity = Mathf.Abs(agent.velocity.magnitude);
		// The pitch steps up with speed: 0.5 gives 1.0 and 2 gives 1.1. Speeds above 12 keep the
		// previous pitch.
		if(Mathf.Abs(absVelocity) <= 0.01f) {
			audio.pitch = 0.8f;
		} else if(Mathf.Abs(absVelocity) <= 1.0f) {
			audio.pitch = 1f;
		} else if(Mathf.Abs(absVelocity) <= 3f) {
			audio.pitch = 1.1f;
		} else if(Mathf.Abs(absVelocity) <= 6f) {
			audio.pitch = 1.2f;
		} else if(Mathf.Abs(absVelocity) <= 12f) {
			audio.pitch = 1.3f;
		} 
		// Track animation always runs, with speed equal to the agent's speed, so it stalls
		// visually at zero velocity.
		leftTrackanimator.SetBool("running", true);
		rightTrackanimator.SetBool("running", true);
		leftTrackanimator.speed = absVelocity;
		rightTrackanimator.speed = absVelocity;
	}
	
	/// <summary>
	/// This returns the tank to patrol at walk speed and restarts the vision poll delay. The gun
	/// burst and targetPlayer are left as they are.
	/// </summary>
	private void ResetAIPlayer() {
		lookEnemyCount = lookEnemyWait;
		cannonShootingCount = 0;
		isOnPursuit = false;
		isAttacked = false;
		isPatroling = true; //start patrol again
		isOnAlertPursuit = false;
		Stop ();
	}
	private void Stop () 
	{
		agent.Stop (); //agent stop
		agent.speed = walkSpeed; //walk speed
		IdleAnim();
	}
	
	/// <summary>
	/// The check also aims lookPoint at the target, 1 unit above its pivot. A hit within 40 units
	/// counts when the root of the hit object carries the target tag, and then targetDistance is
	/// stored for the cannon fuse.
	/// </summary>
	private bool isTargetOnSight(Transform target) {
		//set look at position & rotation
		lookPoint.LookAt (new Vector3(target.transform.position.x, target.transform.position.y + 1f, target.transform.position.z));

		if(showDebugTargetTrail) {
			//show debug vision lookat trail
			targetTrail.SetPosition(0, lookPoint.transform.position);
			targetTrail.SetPosition(1, new Vector3(target.transform.position.x, target.transform.position.y + 1f, target.transform.position.z));
		}
		Ray ray = new Ray (lookPoint.position, lookPoint.forward);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 40)) {
			//if hit tag matches the target tag, we found it!
			string hitTag = hit.transform.root.gameObject.tag;
			if(hitTag.Equals(targetTagName)) {
				targetDistance = hit.distance;
				return true;
			} 
		}
		return false;
		
	}
	
	/// <summary>
	/// Vector3.Angle never exceeds 180, so the default 140 excludes only a 40-degree cone behind
	/// the origin. The angle, visibilityDistance and line of sight must all pass, and the sight ray
	/// runs even when the angle fails.
	/// </summary>
	private bool isOnFieldOfView(Transform origin, Transform target, float rangeAngle = 140) {
		Vector3 targetDir = target.position - origin.position;
		Vector3 rightVec = origin.forward;
		float angle = Vector3.Angle(targetDir, rightVec);
		float distance = Vector3.Distance(target.position, origin.position);
		bool hasSight = isTargetOnSight(target); //has direct sight on attack?
		if(angle <= rangeAngle 
			&& distance <= visibilityDistance
			&& hasSight) { 
			return true;
		}  else {
			return false;
		}
	}
	
	//receive sensed sound from other object, 1 = slow 2 = quick (run)
	public void SoundSenseMsg(int allertLevel) {
		isSoundDetected = true;
		if(allertLevel == 1 && soundAllertLevel <= 1) {
			agent.speed = walkSpeed;
		} else if(allertLevel == 2) {
			agent.speed = runSpeed;
			soundAllertLevel = 2;
		}
	}
	
	private void playIdleEngine(bool setting = true) {
		// Starting only happens when nothing is playing, so a clip already playing is not
		// replaced. Stopping is skipped when sound is turned off.
		if(GameDataScript.isSoundOn && !audio.isPlaying && setting) {
			audio.loop = true;
			audio.clip = tankEngineSound;
			audio.Play();
			audio.pitch = 0.8f;
		} else if(GameDataScript.isSoundOn && audio.isPlaying && !setting) {
			audio.Stop();
		}
	}
	
	public void IdleAnim() {
		playIdleEngine(true);
	}
	
	public void WalkingAnim(float slowdown) {
	}
	
	public void RunningAnim() {
	}
	
	public void MeleeAttack1Anim() {
	}
	
	public void MeleeAttack2Anim() {
	}
	
	public void MeleeAttackSound() {
	}
	
	/// <summary>
	/// PlayerGotHit is empty, so each hit and death handler that forwards to it has no effect on
	/// the tank.
	/// </summary>
	public void PlayerGotHit() {
	}
	
	public void BulletHitAnim() {
		PlayerGotHit();
	}
	
	public void BulletHitStrongAnim() {
		PlayerGotHit();
	}
	
	public void CannonHitAnim() {
		PlayerGotHit();
	}
	
	public void MeleeHitAnim() {
		PlayerGotHit();
	}
	
	public void MeleeHitStrongAnim() {
		PlayerGotHit();
	}
	
	public void EMPHitAnim(float speed) {
		PlayerGotHit();
	}
	
	public void DeadAnim(float speed) {
		PlayerGotHit();
	}
	
	public void OnDeal() {
	}
	
}
