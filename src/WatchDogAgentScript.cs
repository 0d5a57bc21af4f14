/*
 * Drives a NavMeshAgent dog through patrol, alert and melee pursuit from FixedUpdate, pacing
 * everything with per-frame counters rather than timers. While patrolling it walks between patrol
 * points, or toward the nearest sound flag after SoundSenseMsg, and every so often checks whether
 * the closest target is in its field of view. Being attacked, a sighting, or the main player
 * coming within 0.6 units starts pursuit: after a short delay it chases the target, faces it and
 * runs a melee cycle when the last raycast distance is close enough, and ResetAIPlayer returns it
 * to patrol when no target remains. LifeScript flags for dead, sleeping, EMP and freeze gate the
 * whole update, and GoToTarget also picks the locomotion animation from the agent's speed. Static
 * counters shared by all dogs raise a global alert once three have seen the main player.
 */
using UnityEngine;
using System.Collections;

// Make a GO chasing the player with the navMesh pathfinding

public class WatchDogAgentScript : MonoBehaviour {

	private NavMeshAgent agent;
	private LifeScript dogLife;
	
	public Transform originPatrolPoint; 
	public Transform patrolPoint2; 
	/// <summary>
	/// Current patrol destination: originPatrolPoint, patrolPoint2, another tagged PatrolPoint or a
	/// sound flag.
	/// </summary>
	private Transform patrolPoint; 
	/// <summary>
	/// Last sound-flag position seen by GoToTarget and the offset drawn for it; a new offset is
	/// drawn only when the flag moves.
	/// </summary>
	private Vector3 soundFlagPosition, soundFlagOffset;
	public int patrolWait = 30; 
	/// <summary>
	/// Counts frames spent at a reached patrol point; GoToTarget also reads it to choose between
	/// stand-up, sit and idle animations while stopped.
	/// </summary>
	private int patrolWaitCount; 
	public int aimingPanSpeed = 4; 
	public float visibilityDistance = 10f; 
	/// <summary>
	/// Set by a field-of-view sighting or a close approach; together with dogLife.isAttacked it
	/// keeps the pursuit branch running until ResetAIPlayer clears it.
	/// </summary>
	public bool isOnAlertPursuit; 
	/// <summary>
	/// Frames left before a pursuing dog that has lost field of view re-picks its target among
	/// visible ones.
	/// </summary>
	private int fieldOfViewResetCount; 
	public bool isOnOnePosition;
	public bool isPatroling = true;
	private bool isOnPursuit;
	public bool showDebugTargetTrail = true;
	public Transform lookPoint; 
	/// <summary>
	/// Start replaces this with "Body" when the dog itself is tagged Player.
	/// </summary>
	private string targetTagName = "Player"; 
	
	
	public float runSpeed = 3.0f; 
	private float walkSpeed = 1f; 
	/// <summary>
	/// Patrol sight checks run when this reaches 0, then it resets to lookEnemyWait, so with 20 a
	/// check happens every 21st frame.
	/// </summary>
	private int lookEnemyCount; 
	
	private GameObject targetPlayer; 
	private GameObject currentTargetPlayer; 
	private NavMeshAgent targetAgent; 
	private LineRenderer targetTrail; 
	/// <summary>
	/// Distance of the last raycast hit on a target in isTargetOnSight; MelleeAttack reads it, so
	/// it is only as fresh as the latest sight test.
	/// </summary>
	private float targetDistance; 
	private Vector3 targetLerpValue = Vector3.zero; 
	
	/// <summary>
	/// After GoToTarget reports arrival it needs ten more calls with a set destination before it
	/// can report arrival again.
	/// </summary>
	private int distanceChkWait = 10; 
	private readonly int melleAttValue = 30; 
	/// <summary>
	/// Melee cycle counter: it starts at melleAttValue, the attack animation begins at 0, the hit
	/// lands at -melleAttValue and the cycle restarts at -melleAttValue - 30.
	/// </summary>
	private int melleeAttackPauseCount = 30; 
	private readonly int fieldOfViewResetWait = 5; 
	/// <summary>
	/// Alternates the two attack animations and, read later in the cycle, picks the hit strength.
	/// </summary>
	private bool attackSwitch; 
	private readonly int lookEnemyWait = 20;

	
	private bool isSoundDetected; 
	private AI_StateMarksScript ai_State; 
	private SoundSensingFlagsScript soundSenseTag; 
	
	/// <summary>
	/// Shared by all dogs; each dog adds one the first time it sights the main player, and reaching
	/// 3 sets isGlobalAllert.
	/// </summary>
	public static int playerSeenCount; 
	private bool isPlayerSeen; 
	/// <summary>
	/// Latches at 2 after a level-2 sound, after which level-1 sounds no longer slow the dog to
	/// walking.
	/// </summary>
	private int soundAllertLevel;
	
	/// <summary>
	/// Frames of delay between being alerted and actually pursuing; the alert mark and sound fire
	/// when it reaches 1.
	/// </summary>
	private int attackedWait = 10;
	
	private string ANIM_IDLE_SIT = "idle"; 
	private string ANIM_IDLE = "idle2"; 
	private string ANIM_LIEDOWN = "lie down"; 
	private string ANIM_GETUP = "get up"; 
	private string ANIM_ATTACK1 = "attack2"; 
	private string ANIM_ATTACK2 = "attack3"; 
	private string ANIM_ATTACK_IDLE = "fight idle"; 
	private string ANIM_HIT = "hit"; 
	private string ANIM_HITLONG = "hit long"; 
	private string ANIM_WALK = "walk"; 
	private string ANIM_RUN = "run"; 
	private string ANIM_DEATH = "death"; 
	
	public AudioClip barkSound;
	public AudioClip attackSound;
	public AudioClip hitSound;
	public AudioClip dieSound;
	public AudioClip allertSound;
	public ParticleSystem meleeHitEffectPrefab; 
	
	/// <summary>
	/// Set to the target's transform on each frame the target is in sight.
	/// </summary>
	[HideInInspector] public Transform dogTarget;
	public static bool isGlobalAllert; 
	
	public bool noAttacking; 
	public bool noLooking; 
	
	public static Transform globalTarget = null;
	
	
	void  Start (){
		globalTarget = null;
		agent = GetComponent<NavMeshAgent>        ();
		agent.updateRotation = true;
		agent.updatePosition = true;
		dogLife = GetComponent<LifeScript>             ();
		ai_State = GetComponent<AI_StateMarksScript> ();
		soundSenseTag = GetComponent<SoundSensingFlagsScript> ();
		
		agent.speed = walkSpeed;
		// Arms the melee counter so the first attack animation waits melleAttValue frames in
		// range.
		melleeAttackPauseCount = melleAttValue;
		
		if(tag.Equals("Player")) {
			targetTagName = "Body";
		} else {
			targetTagName = "Player";
		}
		
		// This transform moves with the dog, so the origin then tracks the dog's current position
		// rather than a fixed spot.
		if(isOnOnePosition) {
			originPatrolPoint = transform;
		}
		patrolPoint = originPatrolPoint;
		patrolWaitCount = patrolWait;
		
		// Debug line from lookPoint to the target, updated by isTargetOnSight; this needs
		// lookPoint assigned.
		if(showDebugTargetTrail) {
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer>();
			targetTrail.SetPosition(0, lookPoint.position);
			targetTrail.SetPosition(1, lookPoint.position);
			targetTrail.SetWidth(0.01f, 0.01f);
		}
		
		fieldOfViewResetCount = fieldOfViewResetWait;
		lookEnemyCount = lookEnemyWait;
	}
	
	
	void FixedUpdate (){
		// Re-enables the agent once the dog wakes; the block below disables it while dead or
		// sleeping.
		if(!dogLife.isSleeping && !agent.enabled) {
			agent.enabled = true;
		}
		
		// Dead or sleeping dogs stop both themselves and any target agent they were pushing in
		// MelleeAttack, and skip all AI.
		if(dogLife.isDead || dogLife.isSleeping) {
			if(targetAgent != null && targetAgent.enabled) {
				targetAgent.Stop();
			}
			
			if(agent.enabled) {
				agent.Stop();
				agent.enabled = false;
			}
			
			return;
		}
		
		// EMP or freeze only halts movement; the agent stays enabled so pathing resumes once the
		// flags clear.
		if(dogLife.isEMPhit || dogLife.isFreezehit) {
			if(targetAgent != null && targetAgent.enabled) {
				targetAgent.Stop();
			}
			agent.Stop();
			return;
		}
		
		
		
		// A dog set not to attack is switched to full behaviour as soon as it is attacked, and
		// picks the nearest target.
		if(dogLife.isAttacked && noAttacking) {
			if(noAttacking) {
				noAttacking = false;
			}
			if(noLooking) {
				noLooking = false;
			}
			
			targetPlayer =  FindClosestTarget ();
		}
		// Search patrolPoint
		if(isPatroling) {
			
			isOnPursuit = false;
			
			if(!noLooking) {
				// While a sound is being followed the destination is re-aimed at the nearest
				// SoundFlag each frame, or back to the origin when none exists.
				if(isSoundDetected) {
					GameObject soundFlag = FindClosestSoundSenseFlag();
					if(soundFlag != null) {
						patrolPoint = soundFlag.transform;
					} else {
						patrolPoint = originPatrolPoint;
					}
					
					ai_State.showQuestionMark(dogLife.headCollider.transform);
				}
				if(patrolPoint == null) {
					patrolPoint = originPatrolPoint;
				}
				
				// Line of sight check for the player
				// while patroling
				if(lookEnemyCount == 0) {
					// FindClosestTarget can return null when no live target exists.
					targetPlayer = FindClosestTarget();
					// A sighting starts alert pursuit at run speed and re-arms the field-of-view
					// counter so the target is not re-picked at once.
					if(targetPlayer != null && isOnFieldOfView(targetPlayer.transform)) {
						isOnAlertPursuit = true;
						
						agent.speed = runSpeed;
						GameDataScript.DisableHidingShadows();
						
						fieldOfViewResetCount = fieldOfViewResetWait;
					}
					lookEnemyCount = lookEnemyWait;
				} else {
					lookEnemyCount -= 1;
				}
			}
			
			// Back and forth, until it sees the Player
			if(GoToTarget (patrolPoint)) {
				// After patrolWait frames at a point, a sound-led search ends and returns to the
				// origin at walk speed; otherwise the dog alternates between origin and
				// patrolPoint2, or without patrolPoint2 moves to the nearest other PatrolPoint,
				// keeping the current point when none qualifies.
				if(patrolWaitCount <= 0) {
					if(isSoundDetected) {
						isSoundDetected = false;
						patrolPoint = originPatrolPoint;
						agent.speed = walkSpeed;
					} else if(!isOnOnePosition) {
						if(patrolPoint2 == null) {
							GameObject nextPatrolPoint = GetNextPatrolPoint();
							if(nextPatrolPoint != null) patrolPoint = nextPatrolPoint.transform;
						} else {
							if(patrolPoint == originPatrolPoint) {
								patrolPoint = patrolPoint2;
							} else {
								patrolPoint = originPatrolPoint;
							}
						}
					}
					patrolWaitCount = patrolWait;
				} else {
					patrolWaitCount -= 1;
				}
			}
		}
		
		// while patroling, if player is too near, enters attack mode
		// distance check only if not allready alert and isPatroling only when on AlertPursuit
		if(!noLooking) {
			// Proximity check against the main player regardless of facing or sight; skipped on
			// the object named MainPlayer itself.
			if(!dogLife.isAttacked && name.Equals("MainPlayer") == false && isPatroling) {
				float distanceToPlayer = Vector3.Distance(GameDataScript.mainPlayer.transform.position, gameObject.transform.position);
				if(distanceToPlayer <= 0.6f) {
					isOnAlertPursuit = true;
				}
			}
		}
		
		if(dogLife.isAttacked || isOnAlertPursuit) {
			
			agent.speed = runSpeed;
			
			// Starting from 10, nine alerted frames only count down, the mark, sound and shadow
			// change fire on the tenth, and pursuit begins on the eleventh.
			if(attackedWait == 1) {
				ai_State.showAllertMark (dogLife.headCollider.transform); 
				if(!noAttacking && GameDataScript.isSoundOn) {
					audio.PlayOneShot(allertSound);
				}
				GameDataScript.DisableHidingShadows();
			}
			
			if(attackedWait > 0) {
				attackedWait -= 1;
				return;
			}
			
			// Leaving patrol stops the agent and drops to walk speed once; the line above already
			// set run speed for this frame.
			if(isPatroling) {
				isPatroling = false;
				Stop ();
			}
			
			if(targetPlayer == null) {
				targetPlayer = FindClosestTarget();
			}
			
			if(!noLooking) {
				// When the target has left the field of view and the counter has run out, the
				// target is re-picked from those passing the raycast; a null result resets the dog
				// to patrol below.
				if(targetPlayer != null && !isOnFieldOfView(targetPlayer.transform) && fieldOfViewResetCount <= 0) {
					// Before doing some stupid segment check by raycast, check first if the player is really on sight 
					// in my own range angle check runction utilizing Vector3.angle
					targetPlayer = FindClosestVisibleTarget();
					
					fieldOfViewResetCount = fieldOfViewResetWait;
				} else {
					fieldOfViewResetCount -= 1;
				}
			}
			
			if(targetPlayer == null) {
				ResetAIPlayer();
				return;
			}
			
			// Get the target NavMeshAgent and reset on target change
			if(currentTargetPlayer != targetPlayer) {
				if(targetAgent != null && targetAgent.enabled) {
					targetAgent.Stop();
				}
				currentTargetPlayer = targetPlayer;
			}
			
			LifeScript targetLife = targetPlayer.GetComponent<LifeScript>();		
			// A dead target resets the dog only when it hunts Player-tagged objects.
			if(targetTagName.Equals("Player") && targetLife.isDead) {
				ResetAIPlayer();
				return;
			} else {
				// Fetched every frame; MelleeAttack uses it to push the target back and to stop
				// it.
				targetAgent = targetPlayer.GetComponent<NavMeshAgent >();
				if(targetAgent != null) {
					targetAgent.updateRotation = true;
					targetAgent.updatePosition = true;
				}
			}
			
			// Look at and attack the target if it is visible
			if(isTargetOnSight(targetPlayer.transform)) {
				// Counts each dog's first sighting of the main player once, and only while it is
				// allowed to attack.
				if(targetPlayer.name.Equals("MainPlayer") && !isPlayerSeen && !noAttacking) {
					isPlayerSeen = true;
					playerSeenCount++;
					
					MissionMonitor.playerTotalSeenCount++;
					
					if(playerSeenCount >= 3) {
						isGlobalAllert = true;
					} 
				}
				
				// if target is visible but still far away, pursue a little first
				if(Vector3.Distance (transform.position, targetPlayer.transform.position) >= visibilityDistance) {
					isOnPursuit = true;
					if(GoToTarget (targetPlayer.transform)) {
					}
				}
				
				// Look at the player, and do melee attack, if it's near
				if(AgentNavMeshScript.targetLastKnownPosition != targetPlayer.transform) {
					AgentNavMeshScript.targetLastKnownPosition = targetPlayer.transform;
				}
				transform.LookAt(AgentNavMeshScript.targetLastKnownPosition);
				dogTarget = targetPlayer.transform;
				
				// MelleeAttack returns false when out of melee range, so the dog keeps moving
				// toward the target.
				if(!noAttacking && !MelleeAttack()) {
					isOnPursuit = true;
					
					// Need to pursue the player, if it's still far away
					if(GoToTarget(targetPlayer.transform)) {
					}
				}
			} else {
				isOnPursuit = true;
				// Need to pursue the player, if it's still far away and not in view
				if(GoToTarget(targetPlayer.transform)) {
				}
			}
			
			
		}
		
	}
	
	
	
	
	// Get next patrol point if exists
	GameObject GetNextPatrolPoint (){
		GameObject[] patrolPoints = GameObject.FindGameObjectsWithTag ("PatrolPoint");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		
		foreach (GameObject go in patrolPoints) {
			float currentDistance = Vector3.Distance (go.transform.position, transform.position);
			// Points within 1 unit and the current patrolPoint are skipped; null is returned when
			// nothing else qualifies.
			if (currentDistance < distance && currentDistance > 1f && go.transform != patrolPoint) {
				closest = go;
				distance = currentDistance;
			}
		}
		return closest;
	}
	
	
	
	// Find the closest target, or the target visible
	GameObject  FindClosestTarget ()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag (targetTagName);
		GameObject closest = null;
		float distance = Mathf.Infinity;
		
		
		foreach (GameObject go in players) {
			float currentDistance = Vector3.Distance (go.transform.position, transform.position);
			LifeScript targetLife = go.GetComponent<LifeScript>();
			
			// When hunting Body targets, any live object whose name contains AI_Panzer is returned
			// at once, regardless of distance.
			if(targetTagName.Equals("Player") == false && go.name.Contains("AI_Panzer") && !targetLife.isDead) {
				return go;
			}
			
			// Stealth is cancelled for every target within 15 units, even ones that end up not
			// chosen.
			if(targetLife.isStealth && currentDistance <= 15) {
				targetLife.isStealth = false;
			}
			
			if (currentDistance < distance && !targetLife.isDead) {
				closest = go;
				distance = currentDistance;
			}
		}
		return closest;
	}
	
	
	
	GameObject  FindClosestVisibleTarget ()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag (targetTagName);
		GameObject closest = null;
		float distance = Mathf.Infinity;
		
		foreach (GameObject go in players) {
			float currentDistance = Vector3.Distance (go.transform.position, transform.position);
			LifeScript targetLife = go.GetComponent<LifeScript>();
			
			if(targetTagName.Equals("Player") == false && go.name.Contains("AI_Panzer") && !targetLife.isDead) {
				return go;
			}
			
			// Keeps the last target in array order that passes the raycast, not the nearest;
			// objects named DummyPlayer are never chosen, and each test re-aims lookPoint and may
			// update targetDistance.
			if(!targetLife.isDead && isTargetOnSight(go.transform) && !go.name.Equals("DummyPlayer")) {
				closest = go;
				distance = currentDistance;
			}
		}
		return closest;
	}
	
	
	protected GameObject FindClosestSoundSenseFlag ()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("SoundFlag");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		
		
		foreach (GameObject go in gos) {
			// Flags sitting exactly at the world origin are ignored.
			if(go.transform.position != Vector3.zero) {
				float currentDistance = Vector3.Distance (go.transform.position, transform.position);
				if (currentDistance < distance) {
					closest = go;
					distance = currentDistance;
				}
			}
		}
		return closest;
	}
	
	
	
	
	// Go to the position of a Transform
	bool  GoToTarget ( Transform target  ){
		
		if(target == null) {
			return false;
		}
		
		Vector3 targetPosition = target.position;
		
		// Sound flags are approached with a random offset of up to 9 units on x and z, so dogs
		// search around the noise. It is drawn once for each place the flag is put.
		if(target.tag.Equals("SoundFlag")) {
			if(target.position != soundFlagPosition) {
				soundFlagPosition = target.position;
				soundFlagOffset = new Vector3(Random.Range(-9, 9), 0, Random.Range(-9, 9));
			}
			targetPosition += soundFlagOffset;
		}
		
		// Only when SetDestination accepts the position does the method choose an animation and
		// test for arrival; otherwise it returns false.
		if (agent.SetDestination (targetPosition)) {
			// Affect the motion parameter with the magnitude of the velocity...
			float magnitude = Mathf.Abs (agent.velocity.magnitude) ;
			
			// Above 2.5 runs; between 0.2 and 2.5 walks, with playback slowed below 1, so a speed
			// of 0.6 plays walk at 0.6; exactly 0 picks stand-up or sit by patrolWaitCount;
			// exactly 2.5 or under 0.2 but above 0 idles.
			if (Mathf.Abs (magnitude) > 2.5f) {
				RunningAnim();
			} else if (magnitude < 2.5f && magnitude > 0.2f) {
				// Normalize the speed slow  down to match walking animation
				float slowDown = 1f;
				if(magnitude < 1f) {
					slowDown = magnitude;
				}
				WalkingAnim(slowDown);
			} else if (magnitude == 0 && patrolWaitCount <= 70) {
				StandUpAnim();
			} else if (magnitude == 0 && patrolWaitCount <= 200) {
				SitAnim();
			} else {
				IdleAnim();
			}
			
			// Arrival needs both nearness within 1 unit and the check counter run out.
			if (agent.remainingDistance <= 1 && distanceChkWait <= 0) {
				// Reached destination, 
				// Resets count, for next position check
				distanceChkWait = 10;
				
				return true;
			} else {
				distanceChkWait -= 1;
			}
			
		}
		
		return false;
		
	}
	
	
	
	// Resets AI to patrolling mode
	// if target is null, dead or out of view
	void  ResetAIPlayer (){
		// Re-arms the sight counter so the first patrol look happens a full wait after returning
		// to patrol.
		lookEnemyCount = lookEnemyWait;
		isOnPursuit = false;
		
		dogLife.isAttacked = false;
		isPatroling = true;
		isOnAlertPursuit = false;
		Stop ();
	}
	
	
	
	void  Stop (){
		agent.Stop();
		agent.speed = walkSpeed;
		IdleAnim();
	}
	
	
	// Melee Attack
	// Check distance between enemy and player
	// Return true if the distance is attainable for a melee attack
	// Otherwise, return false
	bool MelleeAttack (){
		
		// Within 0.8 units the counter falls by one per call; starting from 30 the attack
		// animation plays on call 31, the hit on call 61, and the cycle restarts on call 91.
		if(targetDistance <= 0.8f) {
			if(melleeAttackPauseCount == 0) {
				if(attackSwitch) {
					MeleeAttack1Anim();
					attackSwitch = false;
				} else {
					MeleeAttack2Anim();
					attackSwitch = true;
				}
			}
			if(melleeAttackPauseCount <= -melleAttValue) {
				if(melleeAttackPauseCount == -melleAttValue) {
					// Hit effect spawns 1 unit above the target.
					Vector3 emitPosition = new Vector3(targetAgent.transform.position.x, targetAgent.transform.position.y + 1, targetAgent.transform.position.z);
					// attackSwitch was flipped when the animation started, so attack1 leads to the
					// 50 hit and attack2 to the 70 strong hit.
					if(attackSwitch) {
						if(targetDistance <= 0.8f) {
							targetPlayer.SendMessage ("MeleeHitStrong", 70f);
							Instantiate(meleeHitEffectPrefab, emitPosition, Quaternion.identity);
						}
					} else {
						if(targetDistance <= 0.8f) {
							targetPlayer.SendMessage ("MeleeHit", 50f);
							Instantiate(meleeHitEffectPrefab, emitPosition, Quaternion.identity);
						}
					}
					MeleeAttackSound();
				}
				
				// After the strong hit the target's agent is sent away along the line from
				// lookPoint through the target each frame until the cycle restarts.
				if(melleeAttackPauseCount <= -melleAttValue && attackSwitch) {
					if(targetAgent.enabled) {
						targetAgent.SetDestination(targetAgent.transform.position + (targetAgent.transform.position - lookPoint.transform.position) * 
												   Time.deltaTime * 1000);
					}
				}
				if(melleeAttackPauseCount <= -melleAttValue -30) {
					melleeAttackPauseCount = melleAttValue;
					targetAgent.Stop();
				}
			}
			melleeAttackPauseCount -= 1;
			
			return true;
		} else {
			// Leaving range re-arms the full wait before the next attack and stops any push on the
			// target.
			melleeAttackPauseCount = melleAttValue;
			if(targetAgent != null) {
				targetAgent.Stop();
			}
		}
		return false;
	}
	
	
	// Is target on sight
	// Cast a ray from the look point towards the target
	// if the ray hits the target, the GO sees it and targets it
	bool isTargetOnSight (Transform target  ){
		// Aims lookPoint 1 unit above the target's position, so the ray follows that aim.
		lookPoint.LookAt (new Vector3 (target.transform.position.x, 
									   target.transform.position.y + 1, 
									   target.transform.position.z));
		if(showDebugTargetTrail) {
			targetTrail.SetPosition(0, lookPoint.transform.position);
			targetTrail.SetPosition(1, new Vector3 (target.transform.position.x, 
													target.transform.position.y + 1, 
													target.transform.position.z));
		}
		
		// raycast to targetPlayer
		Ray sight = new Ray(lookPoint.position, lookPoint.forward);
		RaycastHit sightHit; 
		// Uses the hit's root tag, so a child collider of the target counts; any other object in
		// front within 40 units blocks sight.
		if(Physics.Raycast(sight, out sightHit, 40)) {
			string tagName = sightHit.transform.root.gameObject.tag;
			if(tagName.Equals(targetTagName)) {
				targetDistance = sightHit.distance;
				return true;
			} 
		}
		return false;
	}
	
	
	bool isOnFieldOfView (Transform target ){
		Vector3 pointing = target.position - transform.position;
		Vector3 forward = transform.forward;
		float lookingAngle = Vector3.Angle(pointing, forward);
		float distance = Vector3.Distance(target.position, transform.position);
		
		// The raycast runs before the angle and distance tests, so lookPoint and targetDistance
		// update even when those fail.
		bool inLineOfSite = isTargetOnSight(target);
		// The angle is measured from forward, so targets within 140 degrees on either side pass,
		// leaving a 40-degree blind cone behind.
		if(lookingAngle <= 140f && distance <= visibilityDistance && inLineOfSite) {
			return true;
		}
		return false;
	}
	
	
	public void SoundSenseMsg (int allertLevel)
	{
		isSoundDetected = true;
		// Level 1 slows the dog to walking only if no level-2 sound has latched; level 2 sets run
		// speed and latches; other levels only set the sound flag.
		if(allertLevel == 1 && soundAllertLevel <= 1) {
			agent.speed = walkSpeed;
		} else if(allertLevel == 2) {
			agent.speed = runSpeed;
			soundAllertLevel = 2;
		}
	}
	
	
	
	public void  IdleAnim ()
	{
		animation.wrapMode = WrapMode.Loop;
		animation.CrossFade(ANIM_IDLE, 0.3f);
	}
	
	public void  SitAnim ()
	{
		// Guard stops the lie-down from restarting each frame; it plays once and then the sitting
		// idle loops.
		if (animation.IsPlaying (ANIM_IDLE_SIT) || animation.IsPlaying (ANIM_LIEDOWN))
			return; 
		
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_LIEDOWN].wrapMode = WrapMode.Once;
		animation.CrossFade(ANIM_LIEDOWN, 0.3f);
		animation[ANIM_IDLE_SIT].wrapMode = WrapMode.Loop;
		animation.PlayQueued(ANIM_IDLE_SIT);
		audio.Stop();
	}
	
	public void  StandUpAnim ()
	{	
		// Same guard as SitAnim, so the get-up plays once before the standing idle loops.
		if (animation.IsPlaying (ANIM_IDLE) || animation.IsPlaying (ANIM_GETUP))
			return; 
		
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_GETUP].wrapMode = WrapMode.Once;
		animation.CrossFade(ANIM_GETUP, 0.3f);
		animation[ANIM_IDLE].wrapMode = WrapMode.Loop;
		animation.PlayQueued(ANIM_IDLE);
		audio.Stop();
	}	
	
	public void  WalkingAnim ( float slowdown  )
	{
		animation.wrapMode = WrapMode.Loop;
		animation[ANIM_WALK].speed = slowdown;
		animation.CrossFade(ANIM_WALK, 0.3f);
	}
	
	public void  RunningAnim ()
	{
		// Guard keeps the bark coroutine from starting again every frame while running; each new
		// run starts a bark after one second.
		if (animation.IsPlaying (ANIM_RUN))
			return; 
		
		animation.wrapMode = WrapMode.Loop;
		animation[ANIM_RUN].speed = 0.8f;
		animation.CrossFade(ANIM_RUN, 0.3f);
		StartCoroutine(BarkSound(1));
	}
	
	
	// Melee attacks
	public void  MeleeAttack1Anim ()
	{
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_ATTACK1].wrapMode = WrapMode.Once;
		animation.CrossFade(ANIM_ATTACK1, 0.3f);
		animation[ANIM_ATTACK_IDLE].speed = 2.0f;
		animation.PlayQueued(ANIM_ATTACK_IDLE);
		// Each attack also calls soundSenseTag.placetagHGun2 at the dog's position.
		soundSenseTag.placetagHGun2(transform.position);
		if(GameDataScript.isSoundOn) {
			audio.PlayOneShot(attackSound);
		}
	}
	
	public void  MeleeAttack2Anim ()
	{
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_ATTACK2].wrapMode = WrapMode.Once;
		animation.CrossFade(ANIM_ATTACK2, 0.3f);
		animation[ANIM_ATTACK_IDLE].speed = 2.0f;
		animation.PlayQueued(ANIM_ATTACK_IDLE);
		soundSenseTag.placetagHGun2(transform.position);
		if(GameDataScript.isSoundOn) {
			audio.PlayOneShot(attackSound);
			audio.PlayOneShot(attackSound);
		}
	}
	
	public void MeleeAttackSound ()
	{
	}
	
	IEnumerator BarkSound (float sec) {
		yield return new WaitForSeconds(sec);   
		if(GameDataScript.isSoundOn) {
			audio.PlayOneShot(barkSound);
			audio.PlayOneShot(barkSound);
		}
	}
	
	
	
	
	public void PlayerGotHit (){
	}
	
	public void  BulletHitAnim ()
	{
		animation.wrapMode = WrapMode.Once;
		// Stopping first lets the hit clip cut off any current clip before idle is queued.
		animation.Stop();
		animation[ANIM_HIT].speed = 1f;
		animation.CrossFade(ANIM_HIT, 0.1f);
		animation.PlayQueued(ANIM_IDLE);
		PlayerGotHit();
	}
	
	
	public void  BulletHitStrongAnim ()
	{
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
		animation.CrossFade(ANIM_HITLONG, 0.1f);
		animation.PlayQueued(ANIM_IDLE);
		PlayerGotHit();
	}
	
	
	public void CannonHitAnim ()
	{
		animation.CrossFade(ANIM_HITLONG, 0.1f);
		PlayerGotHit();
	}
	
	public void  MeleeHitAnim ()
	{
		animation.wrapMode = WrapMode.Once;
		animation.CrossFade(ANIM_HIT, 0.1f);
		animation[ANIM_IDLE].wrapMode = WrapMode.Loop;
		animation.PlayQueued(ANIM_IDLE);
		PlayerGotHit();
	}
	
	
	public void  MeleeHitStrongAnim ()
	{
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
		animation.CrossFade(ANIM_HITLONG, 0.1f);
		animation[ANIM_IDLE].wrapMode = WrapMode.Loop;
		animation.PlayQueued(ANIM_IDLE);
		PlayerGotHit();
	}
	
	
	public void  EMPHitAnim ( float speed  )
	{
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
		animation[ANIM_HITLONG].speed = speed;
		animation.CrossFade(ANIM_HITLONG, 0.1f);
		PlayerGotHit();
	}
	
	
	public void  DeadAnim ( float speed  )
	{
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_DEATH].speed = speed;
		animation.Play(ANIM_DEATH);
		if(GameDataScript.isSoundOn) {
			audio.PlayOneShot(dieSound);
		}
	}
	
	public void  SleepAnim ()
	{
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_DEATH].speed = 1f;
		// Sleep reuses the death clip at normal speed; DeadAnim differs only by its caller-given
		// speed.
		animation.Play(ANIM_DEATH);
		if(GameDataScript.isSoundOn) {
			audio.PlayOneShot(dieSound);
		}
	}
	
	public void  StandAnim ()
	{
		animation.wrapMode = WrapMode.Once;
		// Getting up is followed by the standing idle.
		animation.Play(ANIM_GETUP);
		animation.PlayQueued(ANIM_IDLE);
	}
}
