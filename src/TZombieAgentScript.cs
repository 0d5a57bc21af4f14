/*
 * Drives a zombie enemy from FixedUpdate as a tick-counted state machine. It patrols between
 * tagged waypoints or toward sound flags, and checks for Player-tagged targets every few ticks.
 * When it sees a player or is attacked, it chases and melee-attacks the nearest living,
 * non-stealthed player. Sight is a raycast from lookPoint that re-aims lookPoint and refreshes
 * targetDistance, so the field-of-view test, target choice and attack range all depend on the
 * latest call. Movement and its walk, run or idle animation go through GoToTarget, whose arrival
 * result also paces patrol waits. Static fields share the last known target position, the seen
 * count and a global alert flag among all zombies.
 */
using UnityEngine;

public class TZombieAgentScript: MonoBehaviour
{
	/// <summary>
	/// Counted in arrival checks, not ticks: GoToTarget reports arrival once every 11 ticks, so 30
	/// means roughly 330 FixedUpdate ticks standing at a waypoint.
	/// </summary>
	public int patrolWait = 30;
	/// <summary>
	/// Scales deltaTime into the Lerp factor for turning toward the target; with a 0.02 s step and
	/// 4, each tick closes 8% of the remaining gap.
	/// </summary>
	public int aimingPanDelay = 4;
	public float visibilityDistance = 10f;
	public bool isPatroling = true;
	public Transform originPatrolPoint;
	public bool isOnAlertPursuit = false;
	public bool isOnOnePosition = false;
	public bool showDebugTargetTrail = true;
	public float runSpeed = 3f;
	
	public Transform lookPoint;
	/// <summary>
	/// Shared by every zombie and set to the last seen player's transform; each zombie's Start
	/// clears it, even if other zombies already set it.
	/// </summary>
	public static Transform globalZombieTarget = null;
	public ParticleSystem meleeHitEffectPrefab;
	
	// SOUNDS
	public AudioClip zombieIdle;
	public AudioClip zombieGrowl;
	public AudioClip zombieHit;
	public AudioClip allertSound;
	
	public Transform soundTagMeleeAttack;
	
	private bool isOnPursuit = false;
	private float walkSpeed = 0.5f;
	private NavMeshAgent agent;
	private LifeScript zombieLife;
	private Transform patrolPoint;
	private Vector3 targetLerpValue = Vector3.zero;
	private int patrolWaitCount;
	/// <summary>
	/// Countdown GoToTarget must finish before it may report arrival; it is refilled to 10 on each
	/// arrival and shared by patrol and pursuit moves.
	/// </summary>
	private int distanceChkWait = 10;
	private int gunShootPauseCount = 10;
	private readonly int melleAttValue = 20;
	/// <summary>
	/// Attack timeline: starts at 20, swings at 0, hits at -20, pushes the target until -30, then
	/// restarts.
	/// </summary>
	private int melleeAttackPauseCount = 20;
	private readonly int fieldOfViewResetWait = 5;
	private int fieldOfViewResetCount;
	private readonly int lookEnemyWait = 20;
	private int lookEnemyCount;
	private GameObject targetPlayer;
	private GameObject currentTargetPlayer;
	private NavMeshAgent targetAgent;
	private LineRenderer targetTrail;
	private float targetDistance;
	/// <summary>
	/// Alert delay in ticks; it is only ever decremented, so the pause and the attacked alert mark
	/// happen on this zombie's first alert only.
	/// </summary>
	private int attackedWait = 10;
	
	/// <summary>
	/// True after a light swing and false after a heavy one; this decides which damage message the
	/// hit sends.
	/// </summary>
	private bool attackSwitch = false;
	
	private string ANIM_IDLE = "idle";
	private string ANIM_DAMAGE1 = "damage01";
	private string ANIM_DAMAGE2 = "damage02";
	private string ANIM_ATTACK1 = "attack01";
	private string ANIM_ATTACK2 = "attack02";
	private string ANIM_WALK1 = "walk01";
	private string ANIM_WALK2 = "walk02";
	private string ANIM_RUN = "run";
	private string ANIM_DOWN_L = "Down01_F";
	private string ANIM_DOWN_H = "Down01_F_G";
	private string ANIM_DIE_MAN = "death";
	private bool isSoundDetected = false;
	private AI_StateMarksScript ai_State;
	
	// global vars
	public static Vector3 targetLastKnownPosition;
	public static bool isGlobalAllert = false;
	public static int playerSeenCount = 0;
	/// <summary>
	/// Only ever set to true, so each zombie adds at most one to playerSeenCount.
	/// </summary>
	private bool isPlayerSeen = false;

	void Start()
	{
		globalZombieTarget = null;
		
		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		agent.updatePosition = true;
		
		zombieLife = GetComponent<LifeScript>();
		ai_State = GetComponent<AI_StateMarksScript>();
		
		
		agent.speed = walkSpeed;
		melleeAttackPauseCount = melleAttValue;
		
		// A stationary zombie uses its own transform as its waypoint, so its destination is always
		// where it stands.
		if(isOnOnePosition)
			originPatrolPoint = this.transform;
		patrolPoint = originPatrolPoint;
		patrolWaitCount = patrolWait;
		
		// Needs lookPoint assigned; both ends start on it until isTargetOnSight moves the far end
		// to the target.
		if(showDebugTargetTrail) {
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer>();
			targetTrail.SetPosition(0, lookPoint.position);
		    targetTrail.SetPosition(1, lookPoint.position);
			targetTrail.SetWidth(0.01f, 0.01f);
		}
		fieldOfViewResetCount = fieldOfViewResetWait;
		lookEnemyCount = lookEnemyWait;
	}

	void FixedUpdate()
	{
		// The enabled check makes the agent stop and be disabled only on the first dead tick.
		if(zombieLife.isDead)
		{
			if(targetAgent!=null && targetAgent.enabled)
				targetAgent.Stop();
			if(agent.enabled) {
				agent.Stop();
				agent.enabled = false;
			}
			return;
		}
		
		// An EMP hit stops both agents every tick but leaves them enabled, so movement resumes
		// once isEMPhit is false.
		if(zombieLife.isEMPhit){
			if(targetAgent!=null && targetAgent.enabled) targetAgent.Stop();
			
			agent.Stop();
			return;
		}
		
		if(isPatroling)
		{
			// While a sound is flagged, the waypoint is re-picked every tick: the nearest sound
			// flag, or the origin if none exists.
			if(isSoundDetected) 
			{
				GameObject soundFlag = FindClosestSoundSenseFlag();
				if(soundFlag!=null)
					patrolPoint = soundFlag.transform;
				else
					patrolPoint = originPatrolPoint;
				
				ai_State.showQuestionMark(zombieLife.headCollider.transform);
			}
			
			if(patrolPoint==null)
				patrolPoint = originPatrolPoint;
			
			// check if target is on sight
			if(lookEnemyCount == 0) {
				targetPlayer = FindClosestTarget();
				// Spotting only sets isOnAlertPursuit; the chase itself starts in the alert block
				// below, after attackedWait runs out.
				if(targetPlayer != null && isOnFieldOfView(targetPlayer.transform))
				{
					ai_State.showAllertMark(zombieLife.headCollider.transform);
					if(GameDataScript.isSoundOn)
						audio.PlayOneShot(allertSound);
					
					GameDataScript.DisableHidingShadows();
					isOnAlertPursuit = true;
					fieldOfViewResetCount = fieldOfViewResetWait;
				}
				lookEnemyCount = lookEnemyWait;
			} else 
				lookEnemyCount -= 1;
		
			if(GoToTarget(patrolPoint))	// move to patrol waypoint
			{
				// The pause is refilled after each waypoint change, so it happens at every arrival.
				if(patrolWaitCount <= 0) // back to patrol point
				{
					// After investigating a sound, the zombie returns to its origin at walking
					// speed instead of taking the next waypoint.
					if(isSoundDetected) {
						isSoundDetected = false;
						patrolPoint = originPatrolPoint;
						agent.speed = walkSpeed;
					}
					else if(!isOnOnePosition) {
						// A null result keeps the current waypoint.
						GameObject nextPatrolPoint = GetNextPatrolPoint();
						if(nextPatrolPoint != null)
							patrolPoint = nextPatrolPoint.transform;
					}
					patrolWaitCount = patrolWait;
				}
				else
					patrolWaitCount -= 1;
			}
		} 
		else if(isOnPursuit)
		{
			agent.speed = runSpeed;
			
		}
		
		// IS ON ALERT!
		// agent is spotted by enemy...attacked or allerted by other agents
		if(zombieLife.isAttacked || isOnAlertPursuit)
		{
			agent.speed = runSpeed;
			// Only an attack-triggered alert shows the mark here, since a sighting already showed
			// it in the patrol block.
			if(attackedWait == 1 && !isOnAlertPursuit) {
				ai_State.showAllertMark(zombieLife.headCollider.transform);
				if(GameDataScript.isSoundOn)
					audio.PlayOneShot(allertSound);
				
				GameDataScript.DisableHidingShadows();
			}
			
			// During these 10 ticks the patrol block above still runs, so the zombie keeps
			// patrolling at run speed before it starts chasing.
			if(attackedWait > 0)
			{
				attackedWait -= 1;
				return;
			}
			
			// if agent is on patrol, stop agent and head to closest target
			if(isPatroling)
			{
				isPatroling = false;
				Stop();					// stop agent movement
			}
			
			// TARGETTING. find closest target
			if(targetPlayer == null)
				targetPlayer = FindClosestTarget();
			
			// recalculate closest target on field of view reset
			if(targetPlayer != null && !isOnFieldOfView(targetPlayer.transform) && fieldOfViewResetCount <= 0) {
				// Re-evaluated once the count has run out, at most every 5 ticks.
				targetPlayer = FindClosestVisibleTarget();
				fieldOfViewResetCount = fieldOfViewResetWait;
			} else
				fieldOfViewResetCount -= 1;
			
			// no potential targets (no player found)
			if(targetPlayer == null)
			{				
				ResetAIPlayer();	// reset isOnPursuit and isAttacked
				return;				// return on Update
			}
			
			// if target changed (another target is now closer)
			if(currentTargetPlayer != targetPlayer)
			{
				// targetAgent still refers to the old target here, so the old target's movement is
				// stopped before switching.
				if(targetAgent!=null && targetAgent.enabled) targetAgent.Stop();
				currentTargetPlayer = targetPlayer;		// set current targetPlayer
			}
			
			// TARGET PLAYER ON PURSUIT
			LifeScript targetLifeScript = targetPlayer.GetComponent<LifeScript>();
			// A dead target resets the AI for this tick.
			if(targetLifeScript.isDead) {
				ResetAIPlayer();	// reset isOnPursuit and isAttacked
				return;
			} else {
				// Fetched every tick and used at once, so each player object needs a NavMeshAgent.
				targetAgent = targetPlayer.GetComponent<NavMeshAgent>();
				targetAgent.updateRotation = true;
				targetAgent.updatePosition = true;
			}
			
			// Passes on any Player-tagged hit, not only this target, and refreshes targetDistance
			// for AttackTarget.
			if(isTargetOnSight(targetPlayer.transform))
			{		
				if(!isPlayerSeen)
				{
					// Alert Player Seen count
					isPlayerSeen = true;
					playerSeenCount += 1;
					MissionMonitor.playerTotalSeenCount += 1;
					// Once three different zombies have each seen a player, the shared global
					// alert is set.
					if(playerSeenCount >= 3)
						isGlobalAllert = true;
				}
				
				if(isOnPursuit) {
					Stop();							// stop agent movevement
					isOnPursuit = false;
				}
				
				// set global last known position and target
				if(targetLastKnownPosition != targetPlayer.transform.position) {
					targetLastKnownPosition = targetPlayer.transform.position;
					globalZombieTarget = targetPlayer.transform;
				}
				
				// view on last known position, traces position
				targetLerpValue = Vector3.Lerp(targetLerpValue, targetLastKnownPosition, Time.deltaTime * aimingPanDelay);
				transform.LookAt(targetLerpValue);
				
				// False means the last ray hit was 1.3 units or farther away, so the zombie runs
				// at the target instead.
				if(!AttackTarget()) {
					
					if(targetAgent!=null && targetAgent.isActiveAndEnabled) targetAgent.Stop();
					agent.speed = runSpeed;
					GoToTarget(targetPlayer.transform);	// pursue target player target
				}
			}
			else
			{
				// Out of sight, the zombie paths toward the player's current position; the arrival
				// result is ignored.
				isOnPursuit = true;
				if(GoToTarget(targetPlayer.transform))	// pursue target player target
				{}
			}
		}
	}
	
	/// <summary>
	/// Picks the nearest PatrolPoint-tagged object more than 1 unit away that is not the current
	/// waypoint; returns null when none qualify.
	/// </summary>
	private GameObject GetNextPatrolPoint()
	{
		GameObject[] patrolPoints = GameObject.FindGameObjectsWithTag("PatrolPoint");
	    GameObject closest = null;
	    float distance = Mathf.Infinity;
	    Vector3 position = transform.position;
	    foreach (GameObject patrol in patrolPoints)
	    {
			float curDistance = Vector3.Distance(patrol.transform.position, transform.position);
	        if (curDistance < distance && curDistance > 1 && patrol.transform != patrolPoint)
	        {
	            closest = patrol;
	            distance = curDistance;
	        }
	    }
		return closest;
	}
	
	/// <summary>
	/// Returns the nearest living, non-stealthed Player-tagged object, or null. Distances are
	/// squared, so 6 means about 2.45 units: a stealthed player that close loses stealth and can be
	/// picked in the same pass. Each player needs a LifeScript.
	/// </summary>
	protected GameObject FindClosestTarget()
	{
	    GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
	    GameObject closest = null;
	    float distance = Mathf.Infinity;
	    Vector3 position = transform.position;
	    foreach (GameObject obj in players)
	    {
	        Vector3 diff = (obj.transform.position - position);
	        float curDistance = diff.sqrMagnitude;
		
			LifeScript targetLife = obj.GetComponent<LifeScript>();
					
			if(targetLife.isStealth && curDistance <= 6f)
				targetLife.isStealth = false;
					
	        if (curDistance < distance && !targetLife.isDead 
				&& !targetLife.isStealth)
	        {
	            closest = obj;
	            distance = curDistance;
	        }
	    }
					
	    return closest;
	}
	
	/// <summary>
	/// Applies the same living and stealth filters, and also requires a raycast hit and skips the
	/// object named DummyPlayer. Every test re-aims lookPoint and overwrites targetDistance.
	/// Returns null when no player passes.
	/// </summary>
	protected GameObject FindClosestVisibleTarget()
	{
	    GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
	    GameObject closest = null;
	    float distance = Mathf.Infinity;
	    Vector3 position = transform.position;
	    foreach (GameObject obj in players)
	    {
	        Vector3 diff = (obj.transform.position - position);
	        float curDistance = diff.sqrMagnitude;
		
			LifeScript targetLife = obj.GetComponent<LifeScript>();
					
			if(targetLife.isStealth && curDistance <= 6f)
				targetLife.isStealth = false;
					
	        if (!targetLife.isDead && isTargetOnSight(obj.transform) &&
					!obj.name.Equals("DummyPlayer") && !targetLife.isStealth)
	        {
	            closest = obj;
	            distance = curDistance;
	        }
	    }
					
	    return closest;
	}
	
	/// <summary>
	/// Returns the nearest SoundFlag-tagged object by straight-line distance, skipping any placed
	/// exactly at the world origin; null when none.
	/// </summary>
	protected GameObject FindClosestSoundSenseFlag()
	{
		GameObject[] soundFlags = GameObject.FindGameObjectsWithTag("SoundFlag");
	    GameObject closest = null;
	    float distance = Mathf.Infinity;
	    foreach (GameObject obj in soundFlags)
	    {
			if(obj.transform.position!=Vector3.zero) {
		        float curDistance = Vector3.Distance(obj.transform.position, 
						transform.position);
				
		        if (curDistance < distance)
		        {
	        	    closest = obj;
		            distance = curDistance;
		        }
			}
	    }
		return closest;
	}
	
	private bool GoToTarget(Transform target)
	{
		if(agent.SetDestination(target.position))
		{
			// Speed 1 or more plays run, above 0.2 plays walk, anything lower plays idle; below
			// 0.4 the walk plays at that speed, so 0.3 plays at 0.3x.
			float currVelocity = Mathf.Abs(agent.velocity.magnitude);
			if(Mathf.Abs(currVelocity) >= 1)
				RunningAnim();
			else if(currVelocity < 1 && currVelocity > 0.2f) {
				float speedValue = 1f;
				if(currVelocity < 0.4) speedValue = currVelocity;
				WalkingAnim(speedValue);
			} else
				IdleAnim();
			
			// Arrival needs both closeness and an expired countdown; each other successful call
			// lowers the countdown, and a failed SetDestination leaves it unchanged.
			if(agent.remainingDistance <= 1 && distanceChkWait <= 0)
			{
				distanceChkWait = 10;
				return true;
			}
			distanceChkWait --;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns to patrol but keeps patrolPoint, so the zombie heads back to its last waypoint.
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
	
	/// <summary>
	/// Speed drops to walking here, but later code in the same FixedUpdate may raise it again.
	/// </summary>
	private void Stop() 
	{
		agent.Stop();
		agent.speed = walkSpeed;
		IdleAnim();
	}
	
	/// <summary>
	/// Within 1.3 units it advances the timeline and returns true. For example, from 20 the swing
	/// plays at 0, the hit lands at -20, the target is pushed through -30, then the counter is set
	/// to 20 and decremented to 19. Out of range it resets to 20, stops the target and returns
	/// false.
	/// </summary>
	private bool AttackTarget() {
		if(targetDistance < 1.3f) {
			
			if(melleeAttackPauseCount == 0)
			{
				if(attackSwitch)
				{
					MeleeAttackHeavyAnim();
					attackSwitch = false;
				}
				else
				{	
					MeleeAttackLightAnim();
					attackSwitch = true;
				}
			}
			
			if(melleeAttackPauseCount <= -melleAttValue) {
					
				if(melleeAttackPauseCount == -melleAttValue) {
					// attackSwitch flipped at the swing, so true means the light swing played and
					// sends 40; false means the heavy one and sends 55.
					if(attackSwitch) {
						if(targetDistance <= 1.3f)
							targetPlayer.SendMessage("MeleeHit", 40f);
					} else {
						if(targetDistance <= 1.3f)
							targetPlayer.SendMessage("MeleeHitStrong", 55f);
					}
					// The hit effect appears 1 unit above the target agent's position.
					Vector3 effectPosition = new Vector3(targetAgent.transform.position.x, 
						targetAgent.transform.position.y + 1, targetAgent.transform.position.z);
					Instantiate(meleeHitEffectPrefab, effectPosition,
						Quaternion.identity);
					MeleeAttackSound();
				}
				
				if(melleeAttackPauseCount <= (-melleAttValue) && targetAgent.enabled) {
						// Pushes the target along the direction from this zombie's look point to
						// it, by that offset scaled by deltaTime*1000.
						targetAgent.SetDestination(targetAgent.transform.position + (targetAgent.transform.position - 
							lookPoint.transform.position) * Time.deltaTime * 1000);
				}
				
				// Ends the 10-tick push phase and stops the target where it was shoved.
				if(melleeAttackPauseCount <= (-melleAttValue-10)) {
					melleeAttackPauseCount = melleAttValue;
					targetAgent.Stop();	
				}
			}
			melleeAttackPauseCount -= 1;
			return true;
		}
		
		melleeAttackPauseCount = melleAttValue;
		if(targetAgent!=null && targetAgent.isActiveAndEnabled) targetAgent.Stop();
		return false;
	}
	
	
	// return if on sight is possible
	private bool isTargetOnSight(Transform target)
	{
		// Aims 1 unit above the target, then casts 40 units along lookPoint's forward; the hit
		// counts if its root object is tagged Player.
		lookPoint.LookAt(new Vector3(target.transform.position.x, 
							target.transform.position.y + 1, 
							target.transform.position.z));
		
		if(showDebugTargetTrail) {
			targetTrail.SetPosition(0, lookPoint.transform.position);
			targetTrail.SetPosition(1, new Vector3(target.transform.position.x,
				target.transform.position.y + 1, target.transform.position.z));
		}
		
		RaycastHit hit;
		Ray ray = new Ray(lookPoint.position, lookPoint.forward);
		
		if(Physics.Raycast(ray, out hit, 40f))
		{
			string tag = hit.transform.root.gameObject.tag;
			if(tag.Equals("Player")) {
				targetDistance = hit.distance;
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Needs the angle from forward to be 170 degrees or less, which excludes only targets within
	/// 10 degrees of straight behind. The target must also be within visibilityDistance and hit by
	/// the raycast. The raycast runs in every case, so each call re-aims lookPoint.
	/// </summary>
	private bool isOnFieldOfView(Transform target) 
	{
		Vector3 targetDirection = target.position - transform.position;
		Vector3 agentForward = transform.forward;
		float angle = Vector3.Angle(targetDirection, agentForward);
		float distToTarget = Vector3.Distance(target.position, transform.position);
		
		bool isSeen = isTargetOnSight(target);
		if(angle <= 170 && distToTarget <= visibilityDistance && isSeen ) 
		{
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Level 1 sets walk speed, 2 sets run speed, and any other level only raises the flag; the
	/// flag is read only while patrolling.
	/// </summary>
	public void SoundSenseMsg(int allertLevel) 
	{
		isSoundDetected = true;
		
		if(allertLevel == 1) 
		{
			agent.speed = walkSpeed;
		}
		else if(allertLevel == 2) 
		{
			agent.speed = runSpeed;
		}
	}


// VISUAL & SOUND
	private void playIdleGrowl()
	{
		// Starts the idle clip only with sound on and when the source reports nothing playing.
		if(GameDataScript.isSoundOn) {
			if(!audio.isPlaying)
			{
				audio.clip = zombieIdle;
				audio.Play();
			}
		}
	}

	// BASIC ANIMATION
	public void IdleAnim() 
	{
		animation.wrapMode = WrapMode.Loop;
		animation[ANIM_IDLE].wrapMode = WrapMode.Loop;
		animation.CrossFade(ANIM_IDLE, 0.3f);
		playIdleGrowl();
	}

	public void WalkingAnim(float slowdown)
	{
		animation.wrapMode = WrapMode.Loop;
		// GoToTarget passes 1, or the current velocity when it is below 0.4.
		animation[ANIM_WALK1].speed = slowdown;
		animation.CrossFade(ANIM_WALK1, 0.3f);
	}

	public void RunningAnim()
	{
		animation.wrapMode = WrapMode.Loop;
		animation.CrossFade(ANIM_RUN, 0.3f);
	}
	
	// MELEE
	public void MeleeAttackLightAnim()
	{
		// Light and heavy swings both play at double speed; AttackTarget's attackSwitch chooses
		// between them.
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_ATTACK1].speed = 2;
		animation.CrossFade(ANIM_ATTACK1, 0.3f);
		if(GameDataScript.isSoundOn)
			audio.PlayOneShot(zombieGrowl);
	}
	
	public void MeleeAttackHeavyAnim()
	{
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_ATTACK2].speed = 2;
		animation.CrossFade(ANIM_ATTACK2, 0.3f);
		
		if(GameDataScript.isSoundOn)
			audio.PlayOneShot(zombieGrowl);
	}
	
	public void MeleeAttackSound() 
	{
		if(GameDataScript.isSoundOn)
			audio.PlayOneShot(zombieHit);
		
		// Spawns a copy of soundTagMeleeAttack at the zombie's position on every landed hit.
		Instantiate(soundTagMeleeAttack,
			transform.position,
			Quaternion.identity);
	}
	
	public void PlayerGotHit() {
	}
	
	// BULLET HIT ANIM
	public void BulletHitAnim()
	{
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
		animation[ANIM_DAMAGE1].speed = 1;
		animation.Play(ANIM_DAMAGE1);
		PlayerGotHit();
	}
	
	public void BulletHitStrongAnim()
	{
		animation.wrapMode = WrapMode.Once;
		// Unlike BulletHitAnim, the current clip is not stopped first.
		animation[ANIM_DAMAGE2].speed = 1;
		animation.Play(ANIM_DAMAGE2);
		PlayerGotHit();
	}
	
	// CANNON HIT
	public void CannonHitAnim()
	{
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_DAMAGE2].speed = 1;
		animation.Play(ANIM_DAMAGE2);
		PlayerGotHit();
	}
	
	public void MeleeHitAnim()
	{
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
		animation[ANIM_DAMAGE1].speed = 1;
		animation.Play(ANIM_DAMAGE1);
		animation[ANIM_IDLE].wrapMode = WrapMode.Loop;
		// After the damage clip ends, looping idle is queued.
		animation.PlayQueued(ANIM_IDLE);
		PlayerGotHit();
	}
	
	public void MeleeHitStrongAnim()
	{
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
		animation[ANIM_DAMAGE2].speed = 1;
		animation.Play(ANIM_DAMAGE2);
		animation[ANIM_IDLE].wrapMode = WrapMode.Loop;
		animation.PlayQueued(ANIM_IDLE);
		PlayerGotHit();
	}
	
	// EMP HIT ANIM
	public void EMPHitAnim(float speed)
	{
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
		// speed sets the playback rate of the heavy damage clip.
		animation[ANIM_DAMAGE2].speed = speed;
		animation.Play(ANIM_DAMAGE2);
		PlayerGotHit();
	}

	// DEATH ANIM
	public void DeadAnim(float speed)
	{
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_DIE_MAN].speed = speed;
		animation.Play(ANIM_DIE_MAN);
	}

	// SLEEP ANIM
	public void SleepAnim()
	{
		// Reuses the light bullet-hit reaction.
		BulletHitAnim();
	}
	
}
