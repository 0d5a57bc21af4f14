/*
 * Runs one zombie's AI in Unity, stepping a frame-counted state machine in FixedUpdate. It patrols
 * between points or heads to the nearest sound flag after SoundSenseMsg. It switches to pursuit
 * when a Player-tagged object is seen in its field of view, comes within 0.6 units of the main
 * player, or attacks it. In pursuit it chases the target with the NavMeshAgent and runs a melee
 * cycle that plays an attack, deals damage and pushes the target. Every timer counts FixedUpdate
 * ticks, not seconds. Static sighting counters and AgentNavMeshScript.targetLastKnownPosition are
 * shared by every zombie.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FatJoeZombieScript : MonoBehaviour {
	/// <summary>
	/// Number of ticks spent at a reached patrol point before a new one is chosen; patrolWaitCount
	/// counts it down.
	/// </summary>
	public int patrolWait = 30;
	public int aimingPanSpeed = 4;
	/// <summary>
	/// Farthest distance at which isOnFieldOfView can spot a target; in pursuit, a seen target at
	/// or beyond it is still chased.
	/// </summary>
	public float visibilityDistance = 10;
	public bool isPatroling = true;
	public bool isOnAlertPursuit = false;
	public Transform originPatrolPoint;
	/// <summary>
	/// When set, patrol alternates between this point and originPatrolPoint; when null, the nearest
	/// other PatrolPoint-tagged object is chosen.
	/// </summary>
	public Transform patrolPoint2;
	public bool isOnOnePosition = false;
	public bool showDebugTargetTrail = true;
	public bool noAttacking = false;
	public bool noLooking = false;
	public Transform lookPoint;
	public float walkSpeed = 1;
	public float runSpeed = 3f;

	public AudioClip zombieIdle;
	public AudioClip zombieGrowl;
	public AudioClip zombieHit;
	public AudioClip zombieRunShout;
	public AudioClip allertSound;

	public ParticleSystem meleeHitEffectPrefab;

	private bool isOnPursuit = false; //  Is the zombie following its target?
	private NavMeshAgent agent;
	private LifeScript zombieLife;
	Vector3 targetLerpValue = Vector3.zero;
	/// <summary>
	/// The flag position is cached so that GoToTarget draws a new random offset only when the flag
	/// moves.
	/// </summary>
	Vector3 soundFlagPosition, soundFlagOffset;
	Transform patrolPoint;
	private int patrolWaitCount;
	
	/// <summary>
	/// Arrival is reported only once remaining distance is at most 1 and this counter has run out,
	/// so a fresh path is not taken as arrival on its first tick.
	/// </summary>
	private int distanceChkWait = 10;
	private readonly int melleAttValue = 20;
	/// <summary>
	/// Melee cycle counter, counted down each tick in range: swing at 0, damage at -20, reset to 20
	/// at -50.
	/// </summary>
	private int melleeAttackPauseCount = 20;
	private readonly int fieldOfViewResetWait = 5;
	private readonly int lookEnemyWait = 20;
	private int fieldOfViewResetCount;
	private int lookEnemyCount;
	/// <summary>
	/// Delay in ticks before the first pursuit starts; it is counted down but never restored here,
	/// so later pursuits start without it.
	/// </summary>
	private int attackedWait = 10;
	private GameObject targetPlayer;
	/// <summary>
	/// Last target handled; it is compared against targetPlayer so the old target's agent can be
	/// stopped on a switch.
	/// </summary>
	private GameObject currentTargetPlayer;
	private NavMeshAgent targetAgent;

	private LineRenderer targetTrail;
	/// <summary>
	/// Set only by isTargetOnSight from the ray hit distance; MelleeAttack reads it, so it holds
	/// the most recent successful ray.
	/// </summary>
	private float targetDistance;
	private bool attackSwitch;
	private string ANIM_IDLE_EATING = "FatJoe_Eating";
	private string ANIM_IDLE = "idle";
	private string ANIM_ATTACK1 = "attack02";
	private string ANIM_ATTACK2 = "attack03";
	private string ANIM_HIT = "FatJoe_HitShort";
	private string ANIM_HITLONG = "hit long";
	private string ANIM_WALK = "walk";
	private string ANIM_RUN = "run";
	private string ANIM_DEATH = "death";
	
	
	private bool isSoundDetected = false;
	private AI_StateMarksScript ai_State;
	private SoundSensingFlagsScript soundSenseTag;
	/// <summary>
	/// Static, so sightings by all zombies add up; the third sets isGlobalAllert.
	/// </summary>
	public static int playerSeenCount;
	private bool isPlayerSeen = false;
	/// <summary>
	/// Latches at 2 after a running-level sound, so later walking-level sounds no longer slow the
	/// zombie down.
	/// </summary>
	private int soundAllertLevel = 0;

	private Animator animator;
	public static bool isGlobalAllert;
	
	
	public static Transform globalTarget = null;
	
	void Start () {
		// Static field, so every zombie's Start clears it for all of them.
		globalTarget = null;
		animator = GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		agent.updatePosition = true;
		zombieLife = GetComponent<LifeScript>();
		ai_State = GetComponent<AI_StateMarksScript>();
		soundSenseTag = GetComponent<SoundSensingFlagsScript>();
		
		agent.speed = walkSpeed;
		melleeAttackPauseCount = melleAttValue;
		
		if(isOnOnePosition)
		{
			// A stationary zombie's home is its own transform, so its patrol destination is
			// wherever it stands.
			originPatrolPoint = this.transform;
		}
		patrolPoint = originPatrolPoint;
		patrolWaitCount = patrolWait;
		
		if(showDebugTargetTrail)
		{
			
			// The line starts collapsed at lookPoint; isTargetOnSight stretches it to each checked
			// target.
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer>();
	        targetTrail.SetPosition(0, lookPoint.position);
	        targetTrail.SetPosition(1, lookPoint.position);
	        targetTrail.SetWidth(0.01f, 0.01f);
		}

		fieldOfViewResetCount = fieldOfViewResetWait;
		lookEnemyCount = lookEnemyWait;
	}
	
	void FixedUpdate () {
		// Re-enables the agent after waking; the next check disables it again while the zombie
		// sleeps or is dead.
		if(!zombieLife.isSleeping && !agent.enabled)
		{
			agent.enabled = true;
		}

		if(zombieLife.isDead || zombieLife.isSleeping)
		{
			if(targetAgent != null)
			{
				if(targetAgent.enabled)
				{
					targetAgent.Stop();
				}
			}
			
			if(agent.enabled)
			{
				agent.Stop();
				agent.enabled = false;
			}

			return;
		}

		// EMP or freeze halts both agents for this tick but keeps them enabled, unlike sleep or
		// death.
		if(zombieLife.isEMPhit || zombieLife.isFreezehit)
		{
			if(targetAgent != null)
			{
				if(targetAgent.enabled)
				{
					targetAgent.Stop();
				}
			}
			
			agent.Stop();
			return;
		}

		// Being attacked ends passive mode for good: both flags are cleared and the closest player
		// becomes the target.
		if(zombieLife.isAttacked && noAttacking)
		{
			if(noAttacking)
			{
				noAttacking = false;
			}

			if(noLooking)
			{
				noLooking = false;
			}

			targetPlayer = FindClosestTarget();
		}

		if(isPatroling)
		{
			isOnPursuit = false;
			
			if(!noLooking)
			{
				if(isSoundDetected)
				{
					// With a sound heard, the nearest flag becomes the destination, or home if no
					// flag qualifies.
					GameObject closestSoundTarget = FindClosestSoundSenseFlag();
					if(closestSoundTarget != null)
					{
						patrolPoint = closestSoundTarget.transform;
					}
					else
					{
						patrolPoint = originPatrolPoint;
					}



					ai_State.showQuestionMark(zombieLife.headCollider.transform);
				}
				
				if(patrolPoint == null) // Failsafe
				{
					patrolPoint = originPatrolPoint;
				}
				
				// The player scan runs once every lookEnemyWait + 1 ticks: the count falls from 20
				// to 0, a scan runs on the zero tick, then it is reset.
				if(lookEnemyCount == 0)
				{
					targetPlayer = FindClosestTarget();
					
					// SEnse player near
					if(targetPlayer != null && isOnFieldOfView(targetPlayer.transform))
					{
						// Only marks alert; the switch out of patrol happens further down on this
						// same tick.
						isOnAlertPursuit = true;
						agent.speed = runSpeed;
						GameDataScript.DisableHidingShadows();
						
						fieldOfViewResetCount = fieldOfViewResetWait;
					}
					
					lookEnemyCount = lookEnemyWait;
				}
				else
				{
					lookEnemyCount -= 1;
				}
			}
			
			// GoToTarget returns true only on arrival, so the wait countdown runs only while
			// standing at the point.
			if(GoToTarget(patrolPoint))
			{
				
				// reached the Point, then search for other points
				if(patrolWaitCount <= 0)
				{
					// After investigating a sound the zombie heads home at walking speed instead
					// of moving on to another point.
					if(isSoundDetected)
					{
						isSoundDetected = false;
						
						patrolPoint = originPatrolPoint;
						agent.speed = walkSpeed;
						
						
					}
					else if(!isOnOnePosition)
					{
						if(patrolPoint2 == null){
							GameObject nextPatrolPoint = GetNextPatrolPoint();
							if(nextPatrolPoint != null) patrolPoint = nextPatrolPoint.transform;
						} else{
							if(patrolPoint == originPatrolPoint){
								patrolPoint = patrolPoint2;
							} else{
								patrolPoint = originPatrolPoint;
							}
						}
					}
					patrolWaitCount = patrolWait;
				}
				else
				{
					patrolWaitCount -= 1;
				}
			}
		}
		
		// Touch-range check against the main player; an object named MainPlayer running this
		// script is excluded.
		if(!noLooking && !zombieLife.isAttacked && !name.Equals("MainPlayer") && isPatroling)
		{
			float distToPlayer = Vector3.Distance(GameDataScript.mainPlayer.transform.position, gameObject.transform.position);
			if(distToPlayer <= 0.6)
			{
				isOnAlertPursuit = true;
			}
		}
		
		if(zombieLife.isAttacked || isOnAlertPursuit)
		{
			agent.speed = runSpeed;
			
			// With attackedWait at 10, ten ticks return early; hiding shadows are disabled on the
			// last of them, when the count is 1.
			if(attackedWait == 1)
			{
				GameDataScript.DisableHidingShadows();
			}
			if(attackedWait > 0)
			{
				attackedWait--;
				return;
			}
			
			
			// Leaving patrol stops the agent once and resets speed to walking; the speed set above
			// already applied this tick.
			if(isPatroling)
			{
				isPatroling = false;
				Stop();
			}

			if(targetPlayer == null)
			{
				targetPlayer = FindClosestTarget();
			}
			
			if(!noLooking)
			{
				// The counter keeps dropping while the target stays in view, so a retarget happens
				// as soon as the target is out of view and the counter is at or below 0.
				if(targetPlayer != null && !isOnFieldOfView(targetPlayer.transform) && fieldOfViewResetCount <= 0)
				{
					targetPlayer = FindClosestVisibleTarget();
					fieldOfViewResetCount = fieldOfViewResetWait;
				}
				else
				{
					fieldOfViewResetCount--;
				}
			}

			
			if(targetPlayer == null)
			{
				ResetAIPlayer();
				return;
			}

			// The old target's agent is stopped because melee hits push targets through their
			// agent.
			if(currentTargetPlayer != targetPlayer)
			{
				if(targetAgent != null)
				{
					if(targetAgent.enabled)
					{
						targetAgent.Stop();
					}
				}

				currentTargetPlayer = targetPlayer;
			}

			LifeScript playerLife = targetPlayer.GetComponent<LifeScript>();
			
			if(playerLife.isDead)
			{
				ResetAIPlayer();
				return;
			}
			else
			{
				// Fetched every tick; targets without a NavMeshAgent leave it null.
				targetAgent = targetPlayer.GetComponent<NavMeshAgent>();
				if(targetAgent!=null)
				{
					targetAgent.updateRotation = true;
					targetAgent.updatePosition = true;
				}
			}

			
			// This ray also refreshes targetDistance, which MelleeAttack uses next.
			if(isTargetOnSight(targetPlayer.transform)) // target infront
			{
				if(targetPlayer.name.Equals("MainPlayer"))
				{
					// Each zombie counts a sighting of the main player once; it also plays the
					// alert mark and sound then.
					if(!isPlayerSeen && !noAttacking)
					{
						isPlayerSeen = true;
						playerSeenCount++;
						MissionMonitor.playerTotalSeenCount++;
						if(playerSeenCount >= 3)
						{
							isGlobalAllert = true;
						}
						
						ai_State.showAllertMark(zombieLife.headCollider.transform);
						
						if(GameDataScript.isSoundOn)
						{
							audio.PlayOneShot(allertSound);
						}
					}
				}
					
				if(Vector3.Distance(transform.position, targetPlayer.transform.position) >= visibilityDistance)
				{
					isOnPursuit = true;
					if(GoToTarget(targetPlayer.transform))
					{
						
					}
				}
				
				
				// Static and shared, so the last zombie to see a target sets where all of them
				// look.
				if(AgentNavMeshScript.targetLastKnownPosition != targetPlayer.transform)
				{
					AgentNavMeshScript.targetLastKnownPosition = targetPlayer.transform;
				}

				this.transform.LookAt(AgentNavMeshScript.targetLastKnownPosition);
				
				// MelleeAttack returns false when the target is beyond 2 units, so the zombie
				// closes in instead.
				if(!noAttacking && !MelleeAttack())
				{
					// Distance too far ( can't melee attack)
					isOnPursuit = true;
					if(GoToTarget(targetPlayer.transform))
					{
						
					}
				}
			}
			else //  Target not in sight
			{
				// Follow the target if not in sight
				isOnPursuit = true;
				if(GoToTarget(targetPlayer.transform))
				{
					
				}
			}
		}
	}

	/// <summary>
	/// Picks the nearest PatrolPoint-tagged object more than 1 unit away that is not the current
	/// point; returns null if none, and the caller keeps its point.
	/// </summary>
	GameObject GetNextPatrolPoint()
	{
		GameObject[] patrolPoints = GameObject.FindGameObjectsWithTag("PatrolPoint");
		GameObject closestPoint = null;
		float distance = Mathf.Infinity;
		
		foreach(GameObject obj in patrolPoints)
		{
			float diff = Vector3.Distance(obj.transform.position, transform.position);
			
			if(diff < distance && diff > 1 && obj.transform != patrolPoint)
			{
				closestPoint = obj;
				distance = diff;
			}
			
		}
		return closestPoint;
	}
	
	/// <summary>
	/// Every Player-tagged object must have a LifeScript. Any player within 15 units loses stealth
	/// even if it is not the one returned. Dead players are skipped.
	/// </summary>
	GameObject FindClosestTarget(){
		GameObject[] taggedObjs = GameObject.FindGameObjectsWithTag("Player");
		GameObject closestObj = null;
		float distance = Mathf.Infinity;
		
		foreach(GameObject obj in taggedObjs){
			float diff = Vector3.Distance(obj.transform.position, transform.position);
			
			LifeScript playerLifeScript = obj.GetComponent<LifeScript>();

			if(playerLifeScript.isStealth && diff <= 15)
			{
				playerLifeScript.isStealth = false;
			}
			if(diff < distance && !playerLifeScript.isDead){
				closestObj = obj;
				distance = diff;
			}
		}
		
		return closestObj;
	}
	
	/// <summary>
	/// Each candidate is ray-tested, which turns lookPoint and may overwrite targetDistance with
	/// that candidate's hit distance; DummyPlayer is never returned.
	/// </summary>
	GameObject FindClosestVisibleTarget()
	{
		GameObject[] taggedObjs = GameObject.FindGameObjectsWithTag("Player");
		GameObject closestObj = null;
		float distance = Mathf.Infinity;
		
		foreach(GameObject obj in taggedObjs){
			
			float diff = Vector3.Distance(obj.transform.position, transform.position);
			LifeScript playerLifeScript = obj.GetComponent<LifeScript>();
			if(diff < distance && !playerLifeScript.isDead && isTargetOnSight(obj.transform) && !obj.name.Equals("DummyPlayer")){ // Look over to targets
				closestObj = obj;
				distance = diff;
			}
		}
		
		return closestObj;
	}
	
	protected GameObject FindClosestSoundSenseFlag()
	{
		GameObject[] taggedObjs = GameObject.FindGameObjectsWithTag("SoundFlag");
		GameObject closestObj = null;
		float distance = Mathf.Infinity;
		
		foreach(GameObject obj in taggedObjs){
			// Flags sitting exactly at the world origin are skipped.
			if(obj.transform.position != Vector3.zero)
			{
				float diff = Vector3.Distance(obj.transform.position, transform.position);
				
				if(diff < distance){
					closestObj = obj;
					distance = diff;
				}
			}
		}
		
		return closestObj;
	}

	
	//  Set the zombie to travel to target
	private bool GoToTarget(Transform target)
	{
		if(target == null)
		{
			return false;
		}
		
		Vector3 dest = target.position;
		
		
		if(target.tag.Equals("SoundFlag"))
		{
			// Sound flags get a random offset of up to 8 units on x and z, so zombies drawn to the
			// same noise spread out instead of stacking; Random.Range with ints excludes the upper
			// bound, giving -9..8. It is drawn once for each place the flag is put.
			if(target.position != soundFlagPosition)
			{
				soundFlagPosition = target.position;
				soundFlagOffset = new Vector3(UnityEngine.Random.Range(-9, 9), 0, UnityEngine.Random.Range(-9, 9));
			}
			dest += soundFlagOffset;
		}
		
		// Speed, growl and arrival are handled only when a path request succeeds; otherwise false
		// is returned.
		if(agent.SetDestination(dest))
		{
		
			float characterSpeed = Mathf.Abs(agent.velocity.magnitude);
			
			playIdleGrowl();
			
			// Drives the Animator's Speed parameter from the agent's actual velocity, not from its
			// set speed.
			animator.SetFloat("Speed", characterSpeed );
			if(Mathf.Abs(characterSpeed) > 2.5f) // **** run
			{
			}
			else if(characterSpeed < 2.5f && characterSpeed > 0.2f) // **** walk
			{
			}
			
			if(agent.remainingDistance <= 1 && distanceChkWait <= 0) // finished moving to target
			{
				distanceChkWait = 10;
				return true;
			}
			distanceChkWait--;
		}

		return false;
	}
	
	
	/// <summary>
	/// Returns to patrol at walking speed and clears the attacked flag, so the next tick takes the
	/// patrol branch.
	/// </summary>
	private void ResetAIPlayer()
	{
		lookEnemyCount = lookEnemyWait;
		isOnPursuit = false;
		zombieLife.isAttacked = false;
		isPatroling = true;
		isOnAlertPursuit = false;
		Stop();
	}

	void Stop (){
		agent.Stop();
		agent.speed = walkSpeed;
		IdleAnim();
	}

	// Attacks
	private bool MelleeAttack()
	{
		// Trace from 20: ticks 20 to 1 wait; at 0 the swing animation fires; at -20 damage lands;
		// from -20 on a push applies; at -50 the count resets to 20 and falls to 19 on the same
		// tick.
		if (targetDistance <= 2){
			
			if(melleeAttackPauseCount == 0)
			{
				
				// attackSwitch starts false, so the first swing plays Attack2 and sets it true;
				// that swing's damage is CannonHit 100 with a push. The next swing plays Attack1
				// and deals MeleeHitStrong 50.
				if(attackSwitch)
				{
					MeleeAttack1Anim();
					attackSwitch = false;
					
					if(GameDataScript.isSoundOn)
					{
						audio.PlayOneShot(zombieGrowl);
					}
				}
				else
				{
					MeleeAttack2Anim();
					attackSwitch = true;
					if(GameDataScript.isSoundOn)
					{
						audio.PlayOneShot(zombieGrowl);
					}
				}
			}

			if(melleeAttackPauseCount <= -melleAttValue) // attack lurch
			{
				if(melleeAttackPauseCount == -melleAttValue)
				{
					// The hit effect spawns 1 unit above the target agent, so this needs a target
					// with a NavMeshAgent.
					Vector3 effectVec = new Vector3(targetAgent.transform.position.x, targetAgent.transform.position.y+1, targetAgent.transform.position.z);
					
					if(attackSwitch)
					{
						if(targetDistance <= 2)
						{
							targetPlayer.SendMessage("CannonHit", 100f);
							Instantiate(meleeHitEffectPrefab, effectVec, Quaternion.identity);
						}
					}
					else
					{
						if(targetDistance <= 2)
						{
							targetPlayer.SendMessage("MeleeHitStrong", 50f);
							Instantiate(meleeHitEffectPrefab, effectVec, Quaternion.identity);
						}
					}
					
					MeleeAttackSound();
				}
				 
				
				if(melleeAttackPauseCount <= -melleAttValue && attackSwitch)
				{
					if(targetAgent.enabled)
					{
						// Pushes the target away from the zombie's head: at a fixed step of 0.02
						// the factor is 20, so a 1-unit offset sends the destination 20 units out.
						targetAgent.SetDestination(targetAgent.transform.position + (targetAgent.transform.position - lookPoint.transform.position)*Time.deltaTime*1000);
					}
				}
				
				if(melleeAttackPauseCount <= -melleAttValue-30) // reset timer
				{
					melleeAttackPauseCount = melleAttValue;
					targetAgent.Stop();
				}
			}
			
			melleeAttackPauseCount -= 1;
			return true;
			
			
		} // attack timer 
		else{ // Too far to melee attack
			// Leaving the 2-unit range restarts the whole cycle from 20 and stops the target's
			// agent.
			melleeAttackPauseCount = melleAttValue;
			if(targetAgent != null)
			{
				targetAgent.Stop();
			}
			
			return false;
		}
	}
	
	private bool isTargetOnSight(Transform target)
	{
		
		// Aims the head 1 unit above the target's origin, roughly at body height, before casting.
		lookPoint.LookAt(new Vector3(target.transform.position.x, target.transform.position.y+1, target.transform.position.z));

		if(showDebugTargetTrail)
		{
			targetTrail.SetPosition(0, lookPoint.transform.position);
	        targetTrail.SetPosition(1, new Vector3(target.transform.position.x, target.transform.position.y+1, target.transform.position.z));
		}
		
		Ray ray = new Ray (lookPoint.position, lookPoint.forward); // Send ray from the zombie's head
		RaycastHit hit;
		// The root object's tag is tested so that hits on a player's child colliders still count.
		if(Physics.Raycast(ray, out hit, 40)) // ray will stop at 40 - change if necessary (like really close range)
		{
			string hitTag = hit.transform.root.gameObject.tag;
			
			if(hitTag.Equals("Player")) // hits a Player
			{
				targetDistance = hit.distance;
				return true;
			}
		}
		
		return false;
	}
	
	private bool isOnFieldOfView(Transform target)
	{
		// The local targetDistance below shadows the field; the isTargetOnSight call still updates
		// the field and turns lookPoint.
		Vector3 diff = target.position - transform.position;
		Vector3 forward = transform.forward;
		
		
		float angle = Vector3.Angle(diff, forward);
		
		float targetDistance = Vector3.Distance(target.position, transform.position);
		
		bool targetOnSight = isTargetOnSight(target);
		
		if(angle <= 140 && targetDistance <= visibilityDistance  && targetOnSight) // 140 - half the field of vision angle
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Any message marks a sound as detected. Level 1 sets walking speed only until a level-2 sound
	/// latches running speed. Other levels change only the detected flag.
	/// </summary>
	public void SoundSenseMsg(int allertLevel)
	{
		isSoundDetected = true;
		
		if(allertLevel == 1 && soundAllertLevel <= 1) // Walking
		{
			agent.speed = walkSpeed;
		}
		else if(allertLevel == 2)	//  Running
		{
			agent.speed = runSpeed;
			soundAllertLevel = 2;
		}
	}
	
	/// <summary>
	/// Assigns and plays the idle clip only when the source is silent, so it never cuts off other
	/// sounds.
	/// </summary>
	private void playIdleGrowl()
	{
		if(GameDataScript.isSoundOn)
		{
			if(!audio.isPlaying)
			{
				audio.clip = zombieIdle;
				audio.Play();
			}
		}
	}
	
	/// <summary>
	/// Waits the given seconds of game time before shouting; it only runs when started as a
	/// coroutine.
	/// </summary>
	private IEnumerator RunShoutSound(float sec)
    {
		yield return new WaitForSeconds(sec);
		if(GameDataScript.isSoundOn)
		{
			if(!audio.isPlaying)
			{
				audio.PlayOneShot(zombieRunShout);
			}
		}
    }
	
	///////////////////////////////////
	//  Animations
	///////////////////////////////////
	
	public void IdleAnim(){
		// Plays only the idle growl; no animator state is set here.
		playIdleGrowl();
	}
	
	public void WalkingAnim(float slowdown){
	}
	
	public void RunningAnim(){
	}
	
	public void MeleeAttack1Anim(){
		animator.SetTrigger("Attack1");
	}
	
	public void MeleeAttack2Anim(){
		animator.SetTrigger("Attack2");
	}

	
	public void MeleeAttackSound(){
	}
	
	public void PlayerGotHit(){
	}
	
	public void BulletHitAnim(){
		// Every hit variant below fires the same Hit1 trigger; only DeadAnim uses a different one.
		animator.SetTrigger("Hit1");
		
		PlayerGotHit();
	}
	
	public void BulletHitStrongAnim(){
		animator.SetTrigger("Hit1");
		PlayerGotHit();
	}
	
	
	public void CannonHitAnim(){
		animator.SetTrigger("Hit1");
		PlayerGotHit();
	}
	
	public void MeleeHitAnim(){
		animator.SetTrigger("Hit1");
			
		PlayerGotHit();
	}
	
	public void MeleeHitStrongAnim(){
		animator.SetTrigger("Hit1");
		PlayerGotHit();
	}
	
	public void EMPHitAnim(float speed){
		animator.SetTrigger("Hit1");
		
		PlayerGotHit();
	}
	
	public void DeadAnim(float speed){
		// Fires the Die trigger; the speed argument is not used.
		animator.SetTrigger("Die");
		
		PlayerGotHit();
	}
	
	public void OnDeal(){}
}
