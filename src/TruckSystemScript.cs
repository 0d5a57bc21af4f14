using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives an armoured vehicle through patrol, sound investigation, pursuit and attack, all stepped
/// from FixedUpdate. Counters such as patrolWait, lookEnemyWait and the shoot intervals count
/// physics steps, not seconds.
/// </summary>
public class TruckSystemScript : MonoBehaviour
{

	//Attributes
	public Transform originPatrolPoint; //the patrol point of the character
	public Transform patrolPoint2; //the second patrol point of the character
	public MachineLifeScript turretLife; //reference to turret's life script
	public MachineLifeScript leftTrackLife; 
	public MachineLifeScript rightTrackLife; 
	public MachineLifeScript engineLife; 
	public MachineLifeScript bodyLife; 
	public Transform gunPoint; //the spawner object for gun muzzle flash effect
	public Transform gunFireTrail; //for gun fire trail
	public Transform cannonPoint; //the spawner object for cannon muzzle flash effect
	public GameObject cannonShellPrefab; //the cannon shell
	public ParticleSystem hitObjectEffect; //damage effect (wall)
	public ParticleSystem bloodEffect; //damage effect (character)
	public int patrolWait = 30; //the number of time step the character will wait during patrol
	public bool isRunning; //set true if you want to start the patrol at the beginning
	public bool isOnAlertPursuit = false; 
	public bool isOnOnePosition = false; //set this to true if you want this character just to look around, element of surprise
	public bool noAttacking = false; //no attacking of enemy (stealth/gather data)
	public bool noLooking = false; //no looking for enemy (stealth/gather data)
	public Transform lookPoint; //the "eye" point we used to look around
	public GameObject leftTrack;
	public GameObject rightTrack;
	public GameObject turretHead; //the turret head
	public GameObject cannonY; //the cannon on Y axis
	public GameObject gunY; //the gun on Y axis
	private Animator leftTrackanimator; //he animator component reference
	private Animator rightTrackanimator; //he animator component reference
	public AudioClip tankEngineSound;
	public AudioClip tankCannonSound;
	public AudioClip tankGunSound;
	public AudioClip allertSound;
	public AudioSource tracksAudio;
	public GameObject enemyOperator1; //enemy operator
	public GameObject enemyOperator2; //enemy operator
	public GameObject enemyOperator3; //enemy operator
	public GameObject enemyOperator4; //enemy operator
	public GameObject enemyOperator5; //enemy operator
	
	private bool isAttacked = false; //tell us if it's attacked
	private bool isOnPursuit = false; //we use this once it's set to true
	private NavMeshAgent agent; //the NavMeshAgent of this character
	private Transform patrolPoint; //the current patrol point
	private int patrolWaitCount; //to hold number of patrol wait interval
 	private readonly int fieldOfViewResetWait = 5;
	private int fieldOfViewResetCount = 0;
	private readonly int lookEnemyWait = 20;
	private int lookEnemyCount = 0;
	private GameObject targetPlayer; //the target we intented to follow/kill
	private GameObject currentTargetPlayer; //the current target we are currently following
	private NavMeshAgent targetAgent; //the agent of the current target
	private LineRenderer targetTrail; //debug the trail of the target
	public float aimingPanSpeed = 4f; //the aiming speed of the turret
	public float visibilityDistance = 10f; // how close the target player need to be for this character to be allerted
	private float targetDistance = 0f; //the distance of the target to me
	public float walkSpeed = 1f; //walking speed
	public float runSpeed = 3f; //chase speed
	private float evadeXZvalue = 1f; //the XZ adjustment when persuing target
	public float posXChar = -10f; //x position character, used to adjust position
	public float posZChar = -10f; //z position character, used to adjust position
	private Vector3 targetLerpValue = Vector3.zero; //we use this for smooth rotation
	public bool isPatroling = true;
	private int distanceChkWait = 10;
	private int attackedWait = 10;
	private int gunShootInterval = 8;
	private int cannonShootInterval = 150;
	public float gunRange = 10;
	public float cannonRange = 20;
	private bool attackSwitch = false;
	private bool isSoundDetected = false;
	public float cannonAccuracy = 2f; //shell accuracy
	public int cannonLoadingInterval = 150; //tank cannon reload time
	public float shellExplodeDelay = 1.2f; //the base delay before the cannon shell explodes
	public float shellRange = 2f; // the range of the cannon shell
	private AI_StateMarksScript ai_State;
	private SoundSensingFlagsScript soundSenseTag;
	public int tankOperators = 5;
	public static int playerSeenCount=0;
	private bool isPlayerSeen = false;
	public bool showDebugTargetTrail = true;
	string targetTagName = "Player";
	private int soundAllertLevel = 0; //sound allert level, you must get close to this character if the sound allert is too high
	public static bool isGlobalAllert = false;
	private int gunShootingCount = 0;
	private int cannonShootingCount = 0;
	
	// Use this for initialization
	void Start ()
	{
		agent = GetComponent<NavMeshAgent> ();
		agent.updateRotation = true;
		agent.updatePosition = true;
		ai_State = GetComponent<AI_StateMarksScript>();
		soundSenseTag=GetComponent<SoundSensingFlagsScript>();
		//set up walking speed at beginning
		agent.speed = walkSpeed;
		//alternative opponent character
		if (tag.Equals("Player"))
		{
			targetTagName="Body";
		}else
		{
			targetTagName="Player";	
		}
        //set the patrol point to origin if this character is not supposed to go around
		if (isOnOnePosition)
		{
				originPatrolPoint = transform;
		}
		patrolPoint = originPatrolPoint;
		patrolWaitCount = patrolWait;
		//initialize the debug trail representing the vision
		if (showDebugTargetTrail)
		{
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer> ();
			targetTrail.SetPosition (0, lookPoint.position);
			targetTrail.SetPosition (1, lookPoint.position);
			targetTrail.SetWidth(0.01f, 0.01f);
		}
		//set the field of view and look enemy count down at beginning
		fieldOfViewResetCount = fieldOfViewResetWait;
		lookEnemyCount = lookEnemyWait;
		leftTrackanimator = leftTrack.GetComponent<Animator>();
		rightTrackanimator = rightTrack.GetComponent<Animator>();
	
		if (isRunning)
		{
			playIdleEngine(true);
		}
		//tank cannon reload time
		cannonShootInterval=cannonLoadingInterval;

	}
	
	void FixedUpdate ()
	{
		// Nothing runs until isRunning is true, including the engine pitch and track animation
		// updates at the end of the step.
		if (!isRunning) return;

		//if engine is dead ==> dead
		if (engineLife.isDead)
		{
			// The engine-dead branch returns before any other logic. The agent.enabled check means
			// the agent is stopped and the crew are unloaded only on the first step after death.
			if ((targetAgent!=null)&&(targetAgent.enabled))
			{
				targetAgent.Stop();
			}
			if (agent.enabled)
			{
				agent.Stop();
				agent.enabled=false;
				playIdleEngine(false);
				StopTracksPermanently();
			}
			agent.speed=0;
			return;
		}
		//if any of the track is dead ==> can't move
		if (leftTrackLife.isDead || rightTrackLife.isDead )
		{
			// A dead track immobilises the vehicle the same way as a dead engine, but the engine
			// sound is left playing. The vehicle is still marked dead and unloads its crew through
			// StopTracksPermanently.
			if (agent.enabled)
			{
				agent.Stop();
				agent.enabled=false;
				StopTracksPermanently();
			}
			agent.speed=0;
			return;
		}
		//if attacked==> activate attack mode 
		if (engineLife.isAttacked || turretLife.isAttacked || leftTrackLife.isAttacked || rightTrackLife.isAttacked || engineLife.isAttacked || (bodyLife.isAttacked && noAttacking) )
		{
			// Any hit to a part clears the stealth flags, so a vehicle set to only watch fights
			// back once it is shot. A body hit counts only while noAttacking is set.
			if (noAttacking)
			{
				noAttacking=false;
			}
			if(noLooking)
			{
				noLooking=false;
			}			
			targetPlayer = FindClosestTarget ();
			isAttacked = true;
		}
		//what to do if it's not attacked and patroling set to true
		if (isPatroling)
		{
			isOnPursuit = false;
            //if the character is not to be diverted
            if (!noLooking)
			{
            //if sound is detected, override the patrol point to the sound location
				if (isSoundDetected)
				{
					GameObject soundFlag= FindClosestSoundSenseFlag();
					if (soundFlag!= null)
					{
						patrolPoint=soundFlag.transform;	
					}else
					{
						patrolPoint = originPatrolPoint;
					}
					ai_State.showQuestionMark(lookPoint.transform);
				}
				//reset the patrol flag
 				if (patrolPoint==null) patrolPoint = originPatrolPoint;
				// The vision check runs once every lookEnemyWait + 1 steps. For example, with a
				// wait of 20 it runs on every 21st step, which keeps the raycasts cheap.
				if (lookEnemyCount == 0 && turretHead!=null)
				{
					targetPlayer = FindClosestTarget ();
					if (targetPlayer != null && isOnFieldOfView(turretHead.transform, targetPlayer.transform,140f))
					{
						// Seeing the target inside the 140 degree cone switches straight to alert
						// pursuit at run speed.
						isOnAlertPursuit=true;
						agent.speed=runSpeed;
						GameDataScript.DisableHidingShadows();
						fieldOfViewResetCount=fieldOfViewResetWait;
					}
					lookEnemyCount = lookEnemyWait;

				} else
				{
					lookEnemyCount--;
				}

			}
			//what to do when it reached the patrol point
			if (GoToTarget(patrolPoint))
			{
				//if it wait enough time, it will go question sound off / back to original position / next patrol point
				if (patrolWaitCount <= 0)
				{
					//if patrol point is by question sound, then go back to user's position
					if (isSoundDetected)
					{
						isSoundDetected=false;
						patrolPoint=originPatrolPoint;
						agent.speed=walkSpeed;
					} else
					if (!isOnOnePosition)
					{
					// With no second patrol point, the next one is the nearest tagged PatrolPoint,
					// found in GetNextPatrolPoint; with none, the vehicle stays.
					if (patrolPoint2 == null)
						{
							GameObject nextPatrolPoint = GetNextPatrolPoint ();
							if (nextPatrolPoint != null) patrolPoint = nextPatrolPoint.transform;
						}else
						{
						//alternates between the two patrol points
							if (patrolPoint==originPatrolPoint)
							{   
								patrolPoint=patrolPoint2;
							}else
							{
								patrolPoint=originPatrolPoint;
							}

						}
					}
				//reset the patrol wait count
					patrolWaitCount = patrolWait;
			
				} else
			//decrement the wait count
				{
					patrolWaitCount--;
				}
			}
			
		}
        //code to trigger if user being detected. Follows the target and try to attack it
		//only when not already attacked, not the main player itself and still patroling
		if (!noLooking &&  !isAttacked && !name.Equals("MainPlayer")  && isPatroling)
		{	
			//get the distance to the body
			float distance = Vector3.Distance(GameDataScript.mainPlayer.transform.position, gameObject.transform.position);
			//if it's close try to hunt the targetPlayer without going for normal patrol
			if (distance<=0.6f)
			{
				isOnAlertPursuit=true;
			}
			
			
		}
		//the code we try to attack the player
		if (isAttacked || isOnAlertPursuit)
		{
			agent.speed=runSpeed;
			// attackedWait gives a short delay before the first pursuit step. Nothing shown here
			// sets it back, so later pursuits start at once.
			if (attackedWait==1)
			{
				GameDataScript.DisableHidingShadows();
			}
			if (attackedWait > 0)
			{
				attackedWait--;
				return;
			}
			// Leaving patrol mode happens once. Stop resets speed to walkSpeed, but the next step
			// sets runSpeed again.
			if (isPatroling)
			{
			isPatroling = false;
			Stop ();
			}
	        //if targetPlayer is empty then find closest targetPlayer
			if (targetPlayer == null)
			{
				targetPlayer = FindClosestTarget ();
			}
			if (!noLooking && turretHead != null && targetPlayer != null)
			{
				// While the current target is outside the cone, it is re-picked among visible
				// targets every fieldOfViewResetWait + 1 steps. This can leave targetPlayer null,
				// which then resets the AI.
				if (!isOnFieldOfView (turretHead.transform, targetPlayer.transform, 140f) && fieldOfViewResetCount<=0) 
				{
					targetPlayer = FindClosestVisibleTarget();
					fieldOfViewResetCount=fieldOfViewResetWait;
				}
				else
				fieldOfViewResetCount--;
			}
			//if the target lost, trigger reset
			if (targetPlayer == null)
			{
				ResetAIPlayer ();
				return;
			}
			//follow the target
			if (currentTargetPlayer != targetPlayer)
			{
				// When the target changes, the previous target's agent is stopped so it is not
				// left with a stale path.
				if ((targetAgent !=null) && (targetAgent.enabled)){
					targetAgent.Stop();
				}
				currentTargetPlayer = targetPlayer;
			}
			//if the opponent dead, trigger stop
			LifeScript targetLife=targetPlayer.GetComponent<LifeScript>();
			if (targetLife.isDead)
			{
				ResetAIPlayer ();	
				return;
			}else
			{
			//get currenht target's agent
			targetAgent=targetPlayer.GetComponent<NavMeshAgent>();
			if (targetAgent!=null)
			{
			targetAgent.updateRotation = true;
			targetAgent.updatePosition = true;
			}
			}
            //if we see player, and not to be diverted, get into turret attack mode
			if (isTargetOnSight(targetPlayer.transform))
			{
				if (
			    targetPlayer.name.Equals("MainPlayer") && !isPlayerSeen && !noAttacking	)
				{
					isPlayerSeen = true;
					// playerSeenCount and isGlobalAllert are static, so they are shared by every
					// vehicle. The third vehicle to spot the main player raises the global alert.
					// isPlayerSeen stops one vehicle from counting twice.
					playerSeenCount++;
            		MissionMonitor.playerTotalSeenCount++;
					if (playerSeenCount >= 3)
					{
						isGlobalAllert = true;
					}
	                ai_State.showAllertMark(lookPoint.transform);
					if (GameDataScript.isSoundOn )
					{
						audio.PlayOneShot(allertSound);
					}
				}
				//if AgentNavMeshScript.targetLastKnownPosition is not set, set it to current position of target, else ignore
				if (AgentNavMeshScript.targetLastKnownPosition!=targetPlayer.transform)
				{
					// The last known position is static and shared. It holds the target's
					// Transform, so it follows the target as it moves.
					AgentNavMeshScript.targetLastKnownPosition=targetPlayer.transform;	
				}
				//turret head turn to the player
				if (turretHead != null)
				{
					if (turretLife.isEMPhit)
					{
						// While the turret is EMP-hit it cannot turn, and the cannon reload
						// restarts from full.
						cannonShootInterval=cannonLoadingInterval;
					}
					else
					{
						// Vector3.zero marks the aim point as not yet seeded. It starts from the
						// cannon point so the first turn sweeps rather than snaps.
						if (targetLerpValue == Vector3.zero)
						{
							targetLerpValue = cannonPoint.transform.position;
						}
						// The aim point closes a fixed fraction of the gap each step. For example,
						// deltaTime 0.02 times aimingPanSpeed 4 gives 8% per step.
						targetLerpValue = Vector3.Lerp (targetLerpValue, 
						targetPlayer.transform.position, 
						Time.deltaTime * aimingPanSpeed);
						// The turret aims at the target's XZ with its own height, so it yaws only.
						turretHead.transform.LookAt (new Vector3 (
						targetLerpValue.x, 
						turretHead.transform.position.y, 
						targetLerpValue.z));
					}
				}
				//is allowed to shoot, then shoot it
				if (!noAttacking)
				{
					//fire the gun only when range within gunRange value and 3 operator or more
					float distance = Vector3.Distance (transform.position, targetPlayer.transform.position);

					// The machine gun needs at least 3 crew. The cannon below needs 2.
					if (distance <= gunRange && tankOperators >=3)
					{
						float yRot = gunY.transform.rotation.eulerAngles.x;
						//now if the player is on quote the look point (height adjusted, then don't move the gun)
						bool isPlayerOnSight=isOnFieldOfView(gunY.transform, targetPlayer.transform,45f);
						if (isPlayerOnSight)
						{
							//because gun is lower than body, then get player's body height / 2
							NavMeshAgent targetNavMesh = targetPlayer.GetComponent<NavMeshAgent>();
							// The gun is aimed at 65% of the target agent's height rather than at
							// its feet.
							float heightAdj=targetNavMesh.height*0.65f;
							gunY.transform.LookAt(new Vector3(targetPlayer.transform.position.x, targetPlayer.transform.position.y+heightAdj, targetPlayer.transform.position.z ));
							//is the gun still below 13 degree? if yes, then only attack, else wait
							if (yRot < 13)MachineGunAttack();
						}else
						{
							gunShootingCount=0;	
						}
					}
					//fire cannon only when distance within cannonRange but above gunRange and 2 operator or more
					if (distance <= cannonRange && distance > 10f  && tankOperators >=2 && cannonY != null)
					{
						float yRot = cannonY.transform.localRotation.eulerAngles.x;
						//now if the player is on quote the look point (height adjusted, then don't move the gun)
						bool isPlayerOnSight=isOnFieldOfView(cannonY.transform, targetPlayer.transform,45f);
						if (isPlayerOnSight && !turretLife.isEMPhit)
								CannonAttack();
					}else
					{
						cannonShootingCount=0;
						if (distance > gunRange) gunShootingCount=0;
						isOnPursuit=true;
					}
					
					// The vehicle keeps driving toward the target while firing. The return value
					// is not needed here.
					if (GoToTarget(targetPlayer.transform))
					{
					}
				}
				
			} else
			{
			//else if the player is out of sight range, we go the latest known position of the player
				isOnPursuit = true;
				// Out of sight, the vehicle heads for the exact target position with no offset,
				// and keeps panning the turret toward it.
				if (GoToTarget(targetPlayer.transform,true))
				{
				}
				if (turretLife.isEMPhit)
				{
					cannonShootInterval=cannonLoadingInterval;
				}
				else
				if (turretHead != null)
				{
				// rotate the turretHead to the targetPlayer's position smoothly
					targetLerpValue = Vector3.Lerp (targetLerpValue, targetPlayer.transform.position, 
				Time.deltaTime*aimingPanSpeed);
					turretHead.transform.LookAt (new Vector3 (targetLerpValue.x, turretHead.transform.position.y, 
				targetLerpValue.z));
				}
			}
		}
		// code to attack the target
		if (gunShootingCount>0)
		{
			// The gun fires when the interval reaches 0 and then reloads to 8, so one shot fires
			// every 9 steps. For example, a 55-step burst gives about 6 shots.
			if (gunShootInterval==0)
			{
				float spreadRate=0.05f;
				fireRandomShot(gunPoint,spreadRate*-1f,spreadRate);
				if (turretHead != null)
				{
					turretHead.audio.PlayOneShot(tankGunSound);
				}
				soundSenseTag.placetagHGun2(transform.position);
				gunShootInterval=8;
			}else
				gunShootInterval--;
			gunShootingCount--;
		}
				// code to attack the target
		if (cannonShootingCount>0)
		{
			// A burst lasts 55 steps, while a reload of 150 is longer. A shell leaves only if
			// CannonAttack keeps renewing the burst while the reload counts down.
			if (cannonShootInterval==0)
			{
				//if the turret head is null then other parts are missing, return
				if (turretHead == null)
				{
					// This return skips tankEngineUpdate for the step.
					return;
				}
				float spreadRate=0.05f;
				StartCoroutine(ShowCannonMuzzleFlash(targetDistance));
				if (turretHead != null)
				{
					turretHead.audio.PlayOneShot(tankCannonSound);
				}
				//we create a accuracy by random changing the cannon shell aiming
				Vector3 shellPosition=targetPlayer.transform.position;
				// The shell lands up to ±cannonAccuracy away from the target on X and Z. It is
				// spawned at the target, not fired from the barrel.
				shellPosition.x+=UnityEngine.Random.Range(cannonAccuracy*-1f,cannonAccuracy);
				shellPosition.z+=UnityEngine.Random.Range(cannonAccuracy*-1f,cannonAccuracy);
				GameObject cannonClone= (GameObject) Instantiate(cannonShellPrefab,shellPosition, Quaternion.identity);
				//get the cannon Shell script instance
				C4EBombScript shell=cannonClone.GetComponent<C4EBombScript>();
	            //we will just use this formula to determine the actual time needed
				float timeTick= shellExplodeDelay*(targetDistance/cannonRange);
				shell.timeTickSec=timeTick*2;
				shell.bombRange=shellRange;
				soundSenseTag.placetagHGun2(transform.position);
				cannonShootInterval=cannonLoadingInterval;
			}else
				cannonShootInterval--;
			cannonShootingCount--;
		}
		tankEngineUpdate();

	}
	
	
	//spawn the muzzle flash for a while
	IEnumerator ShowGunMuzzleFlash (float distance)
	{
		// The trail is stretched along Z to the given length while visible, then shrunk back.
		gunFireTrail.localScale=new Vector3(0.1f,0.1f,distance);
		gunPoint.gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds (0.04f);
		gunFireTrail.localScale=new Vector3(0.3f,0.3f,0.1f);
		gunPoint.gameObject.SetActiveRecursively(false);
	}
	//spawn the muzzle flash for a while
	IEnumerator ShowCannonMuzzleFlash (float distance)
	{

		cannonPoint.gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds (0.04f);
		cannonPoint.gameObject.SetActiveRecursively(false);
	}
	//cannon attack
	private void CannonAttack()
	{
		// Renewed every step while the target is in view, so the burst ends 55 steps after it is
		// lost.
		cannonShootingCount=55;
	}
	//set turret shooting
	private void MachineGunAttack(){
		gunShootingCount=55;
	}
	/// <summary>
	/// This runs once when the vehicle is immobilised. It freezes the tracks, releases the crew,
	/// marks the body dead and adds a rigidbody so the wreck falls under physics.
	/// </summary>
	private void StopTracksPermanently()
	{
		if (leftTrackanimator!=null)
		leftTrackanimator.SetBool("running",false);
		if (rightTrackanimator!=null)
		rightTrackanimator.SetBool("running",false);
		unloadTankOperators();
		//mark the vehicle body as dead
		LifeScript life=this.gameObject.GetComponent<LifeScript>();
		life.isDead=true;
		//add a rigid body to the wreck
		Rigidbody wreckRigidbody= this.gameObject.AddComponent<Rigidbody>();
		wreckRigidbody.mass=100f;
	}
	//set the turret operator location and activate it if turret destroyed
	private void unloadTankOperators()
	{
		// Every crew member is placed at the same +2, +2 offset from the vehicle. Each needs an
		// AgentNavMeshScript.
		float posOffsetX=2f;
		float posOffsetZ=2f;
		if (enemyOperator1 != null)
		{
			enemyOperator1.transform.position=new Vector3(transform.position.x+posOffsetX
			                                  			  ,transform.position.y
			                                              ,transform.position.z+posOffsetZ);
			enemyOperator1.SetActive(true);
			AgentNavMeshScript agent=enemyOperator1.GetComponent<AgentNavMeshScript>();
			agent.ignoreMajorAllert=false;
		}
		if (enemyOperator2 != null)
		{
			enemyOperator2.transform.position=new Vector3(transform.position.x+posOffsetX
			                                  			  ,transform.position.y
			                                              ,transform.position.z+posOffsetZ);
			enemyOperator2.SetActive(true);
			AgentNavMeshScript agent=enemyOperator2.GetComponent<AgentNavMeshScript>();
			agent.ignoreMajorAllert=false;
		}
		if (enemyOperator3 != null)
		{
			enemyOperator3.transform.position=new Vector3(transform.position.x+posOffsetX
			                                  			  ,transform.position.y
			                                              ,transform.position.z+posOffsetZ);
			enemyOperator3.SetActive(true);
			AgentNavMeshScript agent=enemyOperator3.GetComponent<AgentNavMeshScript>();
			agent.ignoreMajorAllert=false;
		}
		if (enemyOperator4 != null)
		{
			enemyOperator4.transform.position=new Vector3(transform.position.x+posOffsetX
			                                  			  ,transform.position.y
			                                              ,transform.position.z+posOffsetZ);
			enemyOperator4.SetActive(true);
			AgentNavMeshScript agent=enemyOperator4.GetComponent<AgentNavMeshScript>();
			agent.ignoreMajorAllert=false;
		}
		if (enemyOperator5 != null)
		{
			enemyOperator5.transform.position=new Vector3(transform.position.x+posOffsetX
			                                  			  ,transform.position.y
			                                  			  ,transform.position.z+posOffsetZ);
			enemyOperator5.SetActive(true);
			AgentNavMeshScript agent=enemyOperator5.GetComponent<AgentNavMeshScript>();
			agent.ignoreMajorAllert=false;
		}

	}
	//the fire, bullet hole, damage system
	private void fireRandomShot (Transform origin, float min, float max)
	{
		// Random spread is added to each component of the forward vector before the ray is cast.
		// The ray stays roughly within ±0.05 of the muzzle direction.
		Vector3 shotDirection=origin.forward;
		shotDirection.x+=UnityEngine.Random.Range(min,max);
		shotDirection.y+=UnityEngine.Random.Range(min,max);
		shotDirection.z+=UnityEngine.Random.Range(min,max);
		
		Ray ray = new Ray (origin.position, shotDirection);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 1000f))
		{
			float damage=WeaponDamageSystem.getGunDamage(hit.distance,GearSetting.GEAR4);
			string hitTag=hit.transform.gameObject.tag;
			// The damage message goes to the hit object's root, so a child collider still damages
			// its owner.
			if (hitTag.Equals(targetTagName) || hitTag.Equals("PlayerHead"))
			{
				hit.transform.root.SendMessage ("BulletHitStrong", damage, SendMessageOptions.DontRequireReceiver);
				Instantiate(bloodEffect,hit.point,Quaternion.identity);
			}else
			if (hitTag.Equals("EnergyShield"))
			{
				Instantiate(hitObjectEffect,hit.point,Quaternion.identity);
			}else
			if (hitTag.Equals("DObjects"))
			{
				hit.transform.SendMessage("ObjectBreakHit",damage,SendMessageOptions.DontRequireReceiver);
				Instantiate(hitObjectEffect,hit.point,Quaternion.identity);
			}else
			{
				Instantiate(hitObjectEffect,hit.point,Quaternion.identity);
			}
			
			//gunFire effect
			StartCoroutine(ShowGunMuzzleFlash(hit.distance*2));
		}
	}


	/////////// these are the action module of the character ///////
	//this action is called when finished going to a point and it waits for a while. This is used to input new target
	GameObject GetNextPatrolPoint ()
	{
		
		GameObject[] patrolPoints = GameObject.FindGameObjectsWithTag ("PatrolPoint");
		GameObject minObject = null;
		float minDistance = Mathf.Infinity;
		float distance = 0.0f;
		foreach (GameObject go in patrolPoints) {
			distance = Vector3.Distance (go.transform.position, transform.position);
			// Points within 1 unit and the current point are skipped, so the vehicle does not pick
			// where it stands. The result is null when no other point exists.
			if (distance < minDistance && distance > 1f && go.transform != patrolPoint) {
				minObject = go;
				minDistance = distance;
			}
		}
		return minObject;
		
	}
	//used to find closest target and focus
	GameObject FindClosestTarget ()
	{
		GameObject[] targetPlayer = GameObject.FindGameObjectsWithTag (targetTagName);
		GameObject minObject = null;
		float minDistance = Mathf.Infinity;
		float distance;
		foreach (GameObject go in targetPlayer) {
			
			distance = Vector3.Distance (go.transform.position, transform.position);
			LifeScript lifeScript= go.GetComponent<LifeScript>();
			// A stealthed target within 15 units loses stealth as a side effect of the search.
			// Each tagged object needs a LifeScript.
			if (lifeScript.isStealth && distance<=15)
			{
				lifeScript.isStealth=false;	
			}
			if (distance < minDistance && !lifeScript.isDead) {
				minObject = go;
				minDistance = distance;
			}
			
		}
		return minObject;	
	}
	//used to find closest target and focus
	GameObject FindClosestVisibleTarget ()
	{
		GameObject[] targetPlayer = GameObject.FindGameObjectsWithTag (targetTagName);
		GameObject minObject = null;
		float minDistance = Mathf.Infinity;
		float distance;
		foreach (GameObject go in targetPlayer) {
			
			distance = Vector3.Distance (go.transform.position, transform.position);
			LifeScript lifeScript= go.GetComponent<LifeScript>();
			// The two dummy names are never chosen as the visible target.
			if (!lifeScript.isDead && isTargetOnSight(go.transform) && !go.name.Equals("DummyPlayer") && !go.name.Equals("DummyBody")) {
				minObject = go;
				minDistance = distance;
			}
			
		}
		return minObject;	
	}
	//find closest sound sensing flag
	protected GameObject FindClosestSoundSenseFlag()
	{		
		GameObject[] soundFlags=GameObject.FindGameObjectsWithTag("SoundFlag");
		GameObject closest=null;
		float closestDist=Mathf.Infinity;
		foreach(GameObject sFlag in soundFlags)
		{
			// Flags at the exact origin are ignored as inactive.
			if (sFlag.transform.position!=Vector3.zero)
			{
				float dist=Vector3.Distance(sFlag.transform.position,transform.position);
				if (dist<closestDist)
				{
					closest=sFlag;
					closestDist=dist;
				}
				
			}
		}
		return closest;
	}
		
	//used to target a point, usually the patrolling point
	private bool GoToTarget (Transform target, bool isPrecise = false)
	{
		//if the target is empty return, the base always have a patrol point target
		if (target == null)
		{
			return false;
		}
		//we don't go anywhere if the engine is dead
		if (leftTrackLife.isDead || rightTrackLife.isDead || engineLife.isDead)
		{
			return false;
		}
		if (engineLife.isEMPhit || rightTrackLife.isEMPhit || leftTrackLife.isEMPhit)
		{
			if ((targetAgent!=null)&&(targetAgent.enabled))
			{
				targetAgent.Stop();
			}
			agent.Stop();
			return false;
		}
		//the target position
		Vector3 targetPosition = target.position;
		//if the target is the sound, then don't alter the position
		if (target.tag.Equals("SoundFlag"))
		{
		}
		else
		{
		//if the target is a patrol point, don't alter the position
		if (target.tag.Equals("PatrolPoint"))
		{
			// Patrol points count as reached within 10 units.
			agent.stoppingDistance=10;
		}else 
		//if target is a tank, adjust to get exactly next to the tank
		if (target.name.Contains("AI_Sherman") || target.name.Contains("AI_Panzer"))
		{
			// Another vehicle is approached to within 1 unit, with twice the usual offset.
			agent.stoppingDistance=1;
			targetPosition.x += (posXChar*2);
			targetPosition.z += (posZChar*2);
		}else{
		agent.stoppingDistance=10;
		targetPosition.x += (posXChar);
		targetPosition.z += (posZChar);
		}
		}
		//if precise, go to the exact target position
		if (isPrecise)
		{
			// Precise mode drops every offset but keeps the stopping distance chosen above.
			targetPosition=target.position;	
		}
		//reset the limit if greater than boundaries, just to make sure stay within the island
		if (targetPosition.x>58f)
		{
			targetPosition.x=50;	
		}if (targetPosition.x<-58f)
		{
			targetPosition.x=-50;	
		}if (targetPosition.z>58f)
		{
			targetPosition.z=50;	
		}if (targetPosition.z<-58f)
		{
			targetPosition.z=-50;	
		}

		//set the destination to the target
		if (agent.SetDestination (targetPosition))
		{
			// Arrival is reported only once remainingDistance is inside stoppingDistance and
			// distanceChkWait has run out. The countdown then rearms at 10.
			if (agent.remainingDistance <= agent.stoppingDistance && distanceChkWait<=0) //done with path
			{
				distanceChkWait=10;
				return true;
			}
			distanceChkWait--;
		}
		return false;
	}
	
	private void tankEngineUpdate()
	{
		// The engine pitch steps up in bands of speed. Above 12 the pitch keeps its last value.
		float trackSpeed=Mathf.Abs(agent.velocity.magnitude);
		if (Mathf.Abs(trackSpeed)<=0.01f)
		{
			audio.pitch=0.8f;
		}else
		if (Mathf.Abs(trackSpeed)<=1.0f)
		{
			audio.pitch=1.0f;	
		}else
		if (Mathf.Abs(trackSpeed)<=3.0f)
		{
			audio.pitch=1.1f;	
		}else
		if (Mathf.Abs(trackSpeed)<=6.0f)
		{
			audio.pitch=1.2f;	
		}else
		if (Mathf.Abs(trackSpeed)<=12.0f)
		{
			audio.pitch=1.3f;	
		}
		// Track animation speed equals the agent's speed, so a stationary vehicle shows still
		// tracks while running stays set.
		leftTrackanimator.SetBool("running",true);
		rightTrackanimator.SetBool("running",true);
		leftTrackanimator.speed=trackSpeed;
		rightTrackanimator.speed=trackSpeed;
		
		
	}
	// reset the ai target.
	private void ResetAIPlayer ()
	{
		//reset the finding alive player attribute
		lookEnemyCount = lookEnemyWait;
		cannonShootingCount = 0;
		isOnPursuit = false;
		isAttacked = false;
		isPatroling = true;
		isOnAlertPursuit = false;
		Stop ();
	}
	//stop the character to chase, reset it's location and stop animation
	private void Stop ()
	{
		agent.Stop ();
		agent.speed = walkSpeed;
		IdleAnim ();	
	}
	//is the character on sight using ray cast detection
	private bool isTargetOnSight (Transform target)
	{
		//reposition the lookPoint to the target (to look for opponent)
		lookPoint.LookAt (new Vector3 (target.transform.position.x, target.transform.position.y + 1, 
		                               target.transform.position.z));
		
		//show and refresh the target trail
		if (showDebugTargetTrail)
		{
			targetTrail.SetPosition (0, lookPoint.transform.position);
			targetTrail.SetPosition (1, new Vector3 (target.transform.position.x, target.transform.position.y + 1, 
			                                         target.transform.position.z));
		}
		
		//traces the target using the raycast from the lookPoint position
		Ray ray = new Ray (lookPoint.position, lookPoint.forward);
		RaycastHit raycastHit;
		//sends a physical ray to trace the target
		if (Physics.Raycast (ray, out raycastHit, 40f))
		{
			// The root's tag is checked, so hitting any child collider of the target counts.
			string tagName=raycastHit.transform.root.gameObject.tag;
			//if the target is visible and on distance
			if (tagName.Equals(targetTagName)
			)
			{
				targetDistance=raycastHit.distance;
				return true;
			}
		}
		return false;
	}
	
	
	//check if target is on the quote fake view cone using vector calculation and on sight using raycast
	private bool isOnFieldOfView (Transform origin, Transform target, float rangeAngle = 140)
	{
			Vector3 direction = target.position - origin.position;
			Vector3 orientation = origin.forward;
			// Vector3.Angle runs from 0 to 180. A limit of 140 therefore accepts almost everything
			// except directly behind.
			float angle = Vector3.Angle (direction, orientation);
			float distance = Vector3.Distance (target.position, origin.position);
			
      //if the target is on sights within the range angle and distance then returns true
			bool isOnRangeSight = isTargetOnSight (target);
			// All three checks must pass, and the raycast runs even when angle or distance already
			// fail, so lookPoint is always re-aimed.
			if (angle <= rangeAngle && distance <= visibilityDistance 
				&& isOnRangeSight)
			{	
				return true;
			}
		
		return false;
		
	}
	//sound detect
	public void SoundSenseMsg(int allertLevel)
	{
		isSoundDetected=true;
		// A level 2 sound is remembered. After it, level 1 sounds no longer slow the vehicle back
		// to walking.
		if (allertLevel==1 && soundAllertLevel <= 1)
		{
			agent.speed=walkSpeed;
		}else
		if (allertLevel==2)
		{
			agent.speed=runSpeed;	
			soundAllertLevel=2;
		}
		
	}
			
	////////////// animations /////////
	
	private void playIdleEngine(bool setting=true)
	{
		// With sound off, nothing is started or stopped. An engine clip already playing keeps
		// running.
		if (GameDataScript.isSoundOn )
		{
			if (!audio.isPlaying && setting)
			{
				audio.loop = true;
				audio.clip=tankEngineSound;
				audio.Play();

				audio.pitch=0.8f; //adjust pitch to idle state
			}else if (audio.isPlaying && !setting)
			{
				audio.Stop();	
			}
		}
	}
	
	IEnumerator RunShoutSound (float sec)
	{
		yield return new WaitForSeconds(sec);
		//here we check if the sound is on and nothing else is playing
		if (GameDataScript.isSoundOn && !audio.isPlaying )
		{
			audio.PlayOneShot(tankGunSound);
		}
	}
	
	
	/////////// animations /////////

    public void IdleAnim ()
	{
		playIdleEngine(true);
	}

    public void WalkingAnim (float slowdown)
	{
		//this plays when walking animation is needed include the slow factor when pursuing
	}

    public void RunningAnim ()
	{
		//this plays only when running animation is needed
	}

    public void MeleeAttack1Anim ()
	{
		//melee 1
	}

    public void MeleeAttack2Anim ()
	{
		//melee 2
	}
	
	public void MeleeAttackSound()
	{
		//melee sound
	}
	//damage when hit
	public void PlayerGotHit()
	{
		
	}
    //get hit by bullet
	public void BulletHitAnim ()
	{
	//play it when hit by bullet
		PlayerGotHit();
	}
	//get hit by bullet
	public void BulletHitStrongAnim ()
	{
		//play it when hit by bullet
		PlayerGotHit();
	}
	//get hit by cannon
	public void CannonHitAnim ()
	{
	//play it when hit by cannon
	PlayerGotHit();
	}
    //get hit by melee
	public void MeleeHitAnim ()
	{
	//play it when hit by melee
	PlayerGotHit();
	}
	//get hit by melee using joint strength
	public void MeleeHitStrongAnim ()
	{
	//play it when hit by strong melee
	PlayerGotHit();
	}
	
	//get hit by emp in two variations
    public void EMPHitAnim (float speed)
	{
	//play it when hit by emp
	PlayerGotHit();
	}
	
	//floating impact on dead using bullet and cannon
	public void DeadAnim (float speed)
	{
	//play it when dead
	PlayerGotHit();

	}
	//deal damage to player
 	public void OnDeal ()
	{
	}


}
