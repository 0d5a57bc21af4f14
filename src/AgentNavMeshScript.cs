/*
 * Drives a NavMesh agent that patrols, follows sound flags, spots and chases a target, hides, and
 * fights with melee or gun, with nearly all timing kept as counters stepped once per FixedUpdate.
 * Start caches sibling components and picks the tag to hunt: "Body" for a Player-tagged agent,
 * "Player" otherwise. Each FixedUpdate then runs in order: the down and disabled checks, the
 * patrol branch, the hiding branch and the pursuit branch, and every branch moves the agent
 * through GoToTarget. Sight rests on isTargetOnSight's raycast from the head look point, which
 * also stores the hit distance that MelleeAttack reads. Static fields share last-known target
 * transforms and seen counts among all instances, so one agent's sighting can pull in other
 * patrolling agents within 20 units.
 */
using System.Collections;
using UnityEngine;

public class AgentNavMeshScript : MonoBehaviour
{
    private RpgCharachterScript playerObject;
    private GunSelectionScript gunSelection;

    public Transform originPatrolPoint;
    public Transform patrolPoint2;
    /// <summary>
    /// Counted in arrivals reported by GoToTarget, not in frames: with 30 the agent stays through
    /// 31 true returns before moving on, and each true return needs at least 11 GoToTarget calls.
    /// </summary>
    public int patrolWait = 30;
    public int aimingPanSpeed = 4;
    /// <summary>
    /// Fixed ticks between shots; ShootGun fires when its counter reaches 0 and refills it from
    /// here, so 20 gives one shot every 21 calls.
    /// </summary>
    public int shootInterval = 20;
    /// <summary>
    /// Largest distance at which isOnFieldOfView can report the target; it is also passed to
    /// getGunRange when the engagement range is worked out.
    /// </summary>
    public int visibilityDistance = 8;
    public bool isPatroling = true;
    public bool isOnAlertPursuit = false;
    /// <summary>
    /// When set, Start makes the agent's own transform its patrol point, so patrol arrivals never
    /// move it on to another point.
    /// </summary>
    public bool isOnOnePosition = false;
    /// <summary>
    /// While set, the agent neither shoots nor melees; being attacked clears it in FixedUpdate.
    /// </summary>
    public bool noAttacking = false;
    /// <summary>
    /// While set, the agent skips target scanning and sound reactions; being attacked clears it as
    /// well.
    /// </summary>
    public bool noLooking = false;
    /// <summary>
    /// Marks an agent that runs to the furthest HidePoint a few seconds after first spotting the
    /// main player, instead of closing in.
    /// </summary>
    public bool isHiding = false;
    public bool ignoreIsAttacked = false;
    public bool ignoreMinorAllert = false;
    public bool ignoreMajorAllert = false;
    public ParticleSystem meleeHitEffectPrefab;
    private bool isOnPursuit = false;
    private bool isHidingActive = false;
	/// <summary>
	/// Chosen once in HideDelay and never cleared, so after an agent has hidden once the patrol
	/// branch stops following sound flags.
	/// </summary>
	private Transform hidingPoint;
	
    [HideInInspector]
    public NavMeshAgent agent;

    private LifeScript agentLife;
    private Transform patrolPoint = null;
    private Vector3 soundFlagPosition, soundFlagOffset;

    [HideInInspector]
    public int patrolWaitCount;
    private int fieldOfViewResetCount; //field of view on sight reset wait count in game frames
    private readonly int fieldOfViewResetWait = 5; //field of view on sight reset wait in game frames
    private int lookEnemyCount;
    private readonly int lookEnemyWait = 20;
    /// <summary>
    /// Shared by every GoToTarget call: arrival is reported only after this has counted down to 0,
    /// which spreads true returns at least 11 calls apart.
    /// </summary>
    private int distanceChkWait = 10;
    private int gunShootPauseCount = 10;
    private GameObject targetPlayer;
    private GameObject currentTargetPlayer;
    private GameObject soundSenseFlag;
    /// <summary>
    /// Tag searched for targets; Start overwrites it, so this initial value only stands until then.
    /// </summary>
    private string targetTagName = "Player";
    /// <summary>
    /// Melee cycle counter: 20 to 0 winds up, 0 starts the attack, -20 lands the hit, -20 to -30
    /// pushes the target away, then it refills to 20.
    /// </summary>
    private int melleeAttackPauseCount = 20;
    /// <summary>
    /// Ticks that pass before a newly attacked or alerted agent engages; only the initial value and
    /// reaching a hiding point fill it.
    /// </summary>
    private int attackedWait = 10;
    private NavMeshAgent targetAgent;
    public bool showDebugTargetTrail = true;
    private LineRenderer targetTrail;
    /// <summary>
    /// Raycast hit distance written by isTargetOnSight and read by MelleeAttack, so it holds
    /// whatever the most recent successful sight check measured.
    /// </summary>
    private float targetDistance = 0f;
    private bool attackSwitch = false;


    private AI_StateMarksScript ai_State;
    private PlayerSFXScript playerSounds;

    [HideInInspector]
    public bool isSoundDetected = false;
    [HideInInspector]
    public int soundAllertLevel = 0; //0=normal, 1=minor allert, 2=major allert

    public static bool isGlobalAllert = false; //if player detected
    public static int playerSeenCount = 0; //to count how many time enmy AI has seen player
    public static int civilianSeenCount = 0; //to count how many time civilian AI has seen player
    private bool isPlayerSeen = false; //to flag that this current AI has seen player
    /// <summary>
    /// Shared by all player-side bots; GoToTarget treats a non-null value as alert mode for them.
    /// </summary>
    private static Transform enemyLastKnownPosition;

    /// <summary>
    /// Shared by all enemy agents. It holds a Transform reference, so anyone reading it later gets
    /// the target's current position rather than where it was seen.
    /// </summary>
    public static Transform targetLastKnownPosition = null;


    /// <summary>
    /// Kept so the patrol branch can restore the stopping distance that pursuit sets to zero.
    /// </summary>
    private float storedStoppingDistance;

    Vector3 targetLerpValue = Vector3.zero;

    void Start()
    {
        // The NavMeshAgent, LifeScript and RpgCharachterScript are read in later frames without
        // null checks, so all three must sit on this GameObject.
        agent = GetComponent<NavMeshAgent>();
        agent.updateRotation = true;
        agent.updatePosition = true;
        agentLife = GetComponent<LifeScript>();
        playerObject = GetComponent<RpgCharachterScript>();
        gunSelection = GetComponent<GunSelectionScript>();
        ai_State = GetComponent<AI_StateMarksScript>();
        playerSounds = GetComponent<PlayerSFXScript>();

        agent.speed = playerObject.walkSpeed;
        lookEnemyCount = lookEnemyWait;
        storedStoppingDistance = agent.stoppingDistance;

        if (tag.Equals("Player"))
        {
            targetTagName = "Body";
        }
        else
        {
            targetTagName = "Player";
        }

        // Must run before patrolPoint is copied from originPatrolPoint below, or a stationary
        // agent would start out at its configured point.
        if (isOnOnePosition)
        {
            originPatrolPoint = transform;
        }

        patrolPoint = originPatrolPoint;
        patrolWaitCount = patrolWait;
        gunShootPauseCount = shootInterval;
        fieldOfViewResetCount = fieldOfViewResetWait;

        // The LineRenderer goes on the head look point so isTargetOnSight can redraw it from there
        // to each aim point.
        if (showDebugTargetTrail)
        {
            //attach only for debug//
            targetTrail = playerObject.headLookPoint.gameObject.AddComponent<LineRenderer>();
            targetTrail.SetPosition(0, playerObject.headLookPoint.position);
            targetTrail.SetPosition(1, playerObject.headLookPoint.position);
            targetTrail.SetWidth(0.01f, 0.01f);
        }
    }

    void FixedUpdate()
    {
        // An agent that ignores being attacked has the flag cleared before any branch below can
        // read it.
        if (ignoreIsAttacked)
        {
            agentLife.isAttacked = false;
        }

		// Brings the agent back after sleep; the down check below disables it again if the agent
		// is dead.
		if (!agentLife.isSleeping && !agent.enabled) 
		{
			agent.enabled = true;
		} 
			
		// A down agent halts itself and its current target's agent and falls back to patrol state,
		// so when it wakes it starts by patrolling.
		if (agentLife.isDead || agentLife.isSleeping)
        {
            if (targetAgent != null && targetAgent.enabled)
            {
                targetAgent.Stop();
            }

            if (agent.enabled)
            {
                agent.Stop();
                agent.enabled = false;
            }

            lookEnemyCount = lookEnemyWait;
            isOnPursuit = false;
            agentLife.isAttacked = false;
            isPatroling = true;
            isOnAlertPursuit = false;
            isSoundDetected = false;
            if (tag.Equals("Player"))
            {
                targetLastKnownPosition = null;
            }
            return; //exit
        }


        // EMP or freeze only halts movement this tick; unlike the down case, no pursuit state is
        // cleared.
        if (agentLife.isEMPhit || agentLife.isFreezehit)
        {
            if (targetAgent != null && targetAgent.enabled)
            {
                targetAgent.Stop();
            }
            agent.Stop();
            return; //exit
        }



        // Getting hit wakes a passive agent: it may then attack and look, and it picks the nearest
        // target straight away.
        if (agentLife.isAttacked && noAttacking)
        {
            if (noAttacking)
            {
                noAttacking = false;
            }
            if (noLooking) //frosen
            {
                noLooking = false;
            }

            targetPlayer = FindClosestTarget();
        }



        if (isPatroling)
        {
            isOnPursuit = false;
            agent.stoppingDistance = storedStoppingDistance;

            if (!noLooking)
            {
                // Sound flags steer the patrol only while no hiding point exists; the flag becomes
                // the patrol point and the wait is refilled.
                if (isSoundDetected)
                {
                    if (hidingPoint == null)
                    {
                        GameObject detectedSoundSenseFlag = FindClosestSoundSenseFlag();

                        if (detectedSoundSenseFlag != null)
                        {
                            patrolPoint = detectedSoundSenseFlag.transform;
                            ai_State.showQuestionMark(agentLife.headCollider.transform);
                            patrolWaitCount = patrolWait;
                        }
                        else if (soundAllertLevel > 0 && tag.Equals("Player"))
                        {
                            soundAllertLevel = 0;
                            isSoundDetected = false;
                            //set player missing-out of bounds
                            targetLastKnownPosition = null;
                        }
                    }
                }

                if (patrolPoint == null)
                {
                    patrolPoint = originPatrolPoint;
                }

                //looking for enemy target around//
                if (lookEnemyCount == 0)
                {
                    targetPlayer = FindClosestTarget();

                    // FindClosestTarget returns null when every candidate is dead or in stealth.
                    if (targetPlayer != null && isOnFieldOfView(targetPlayer.transform))
                    {
                        isOnAlertPursuit = true;
						GameDataScript.DisableHidingShadows ();
                        fieldOfViewResetCount = fieldOfViewResetWait;
                    }

                    lookEnemyCount = lookEnemyWait;
                }
                else
                {
                    lookEnemyCount -= 1;
                }
            }


            // Arrival handling: once the wait runs out, a sound investigation ends and the agent
            // walks back to its origin; otherwise it moves to the next point.
            if (GoToTarget(patrolPoint))
            {
                if (patrolWaitCount <= 0)
                {
                    if (isSoundDetected)
                    {
                        isSoundDetected = false;
                        patrolPoint = originPatrolPoint;
                        agent.speed = playerObject.walkSpeed;
                    }
                    else
                    {
                        if (!isOnOnePosition)
                        {
                            // Without a second patrol point the route hops to the nearest other
                            // PatrolPoint more than 1 unit away; if none qualifies the agent stays.
                            if (patrolPoint2 == null)
                            {
                                GameObject nextPatrolPoint = GetNextPatrolPoint();
                                if (nextPatrolPoint != null) patrolPoint = nextPatrolPoint.transform;
                            }
                            else
                            {
                                // With two points set, the agent goes back and forth between
                                // origin and patrolPoint2.
                                if (patrolPoint == originPatrolPoint)
                                {
                                    patrolPoint = patrolPoint2;
                                }
                                else
                                {
                                    patrolPoint = originPatrolPoint;
                                }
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



            // Only enemy agents hunting "Player" run these checks: coming within 0.6 units of the
            // main player alerts it even without sight.
            if (!noLooking && targetTagName.Equals("Player"))
            {
                if (!agentLife.isAttacked && !name.Equals("MainPlayer") && isPatroling)
                {
                    float distance = Vector3.Distance(GameDataScript.mainPlayer.transform.position, gameObject.transform.position);

					if (distance <= 0.6f)
                    {
                        isOnAlertPursuit = true; //run to player
                    }
                }


                // While another agent's sighting is stored and this agent is within 20 units of
                // it, a delayed switch to pursuit is started.
                if (targetLastKnownPosition != null && isPatroling && !isHiding)
                {
                    float dist = Vector3.Distance(transform.position, targetLastKnownPosition.position);
					if (dist <= 20f) 
					{
						StartCoroutine (OtherSightDelay (1.5f));
					}
                }
            }
        }


		// Hiding overrides pursuit: alerts are forced to major and combat flags cleared each tick
		// until the hiding point is reached, then the agent stays there.
		if (isHiding && isHidingActive && hidingPoint != null) 
		{
			soundAllertLevel = 2;
			isOnPursuit = false;
			agentLife.isAttacked = false;
			isOnAlertPursuit = false;

			if (GoToTarget (hidingPoint)) 
			{
				isOnOnePosition = true;
				isHidingActive = false;
				attackedWait = 20;
				ResetAIPlayer ();
			}
		}
			

        // Pursuit branch, entered when attacked or alerted; zero stopping distance lets the agent
        // close right in on the target.
        if (agentLife.isAttacked || isOnAlertPursuit)
        {
            agent.stoppingDistance = 0f; //stopping dist set to zero
            agent.speed = playerObject.runSpeed;
            if (attackedWait == 1 && noAttacking)
            {
                ai_State.showAllertMark(agentLife.headCollider.transform);
            }

            // Returns early for each remaining tick: with attackedWait 10, engaging begins on the
            // 11th tick in this branch.
            if (attackedWait > 0)
            {
                attackedWait -= 1;
                return;
            }

            if (isPatroling)
            {
                isPatroling = false;
                Stop();
            }

            if (targetPlayer == null)
            {
                targetPlayer = FindClosestTarget();
            }


            if (!noLooking)
            {
                // A target that leaves the field of view is dropped for the nearest visible one,
                // at most every 5 ticks; while it stays in view the counter keeps running down.
                if (targetPlayer != null && !isOnFieldOfView(targetPlayer.transform) && fieldOfViewResetCount <= 0)
                {
                    targetPlayer = FindClosestVisibleTarget();
                    fieldOfViewResetCount = fieldOfViewResetWait;
                }
                else
                {
                    fieldOfViewResetCount -= 1;
                }
            }

            if (targetPlayer == null)
            {
                ResetAIPlayer();
                return;
            }


            //stop previous target//
            if ((currentTargetPlayer != targetPlayer) && targetTagName.Equals("Player"))
            {
                if (targetAgent != null && targetAgent.enabled)
                {
                    targetAgent.Stop();
                }
                currentTargetPlayer = targetPlayer;
            }


            //life of target//
            LifeScript targetLife = targetPlayer.GetComponent<LifeScript>();
            // A dead or sleeping target resets this agent for this frame.
            if (targetLife.isDead || targetLife.isSleeping)
            {
                ResetAIPlayer();
                return;
            }
            else
            {
                //target//
                //enable target nav agent rotation for calculate shooting trejectory
                targetAgent = targetPlayer.GetComponent<NavMeshAgent>();
                if (targetAgent != null)
                {
                    targetAgent.updateRotation = true;
                    targetAgent.updatePosition = true;
                }
            }

            // Flags on LifeScript that an Enemy-named agent is chasing the main player.
            if (targetPlayer.gameObject.name.Equals("MainPlayer") && name.Contains("Enemy"))
            {
                LifeScript.isPlayerOnPursuit = true;
            }


            //aiming for target//
            if (isTargetOnSight(targetPlayer.transform))
            {
                // First sighting of the main player by an agent allowed to attack counts it
                // globally, alerts, delays the first shot to 21 ticks and may start hiding.
                if (targetPlayer.name.Equals("MainPlayer"))
                {
                    if (!isPlayerSeen && !noAttacking)
                    { //first contact?
                        playerSeenCount++;
                        MissionMonitor.playerTotalSeenCount += 1;
                        isPlayerSeen = true;
                        ai_State.showAllertMark(agentLife.headCollider.transform);
                        if (!noAttacking)
                        {
                            playerSounds.PlayExclAlert();
                        }
                        gunShootPauseCount = 20;
						StartCoroutine (HideDelay (3f));
                    }
                    else if (!isPlayerSeen && name.Contains("AI_Civilian"))
                    {
                        civilianSeenCount++; //civilian see player
                        isPlayerSeen = true;
                    }
                }

                if (!isHiding)
                {
                    // At or beyond the gun's range the agent closes in; once inside it, an agent
                    // that was chasing stops there.
                    float engagementRange = WeaponDamageSystem.getGunRange(gunSelection.selectedGunIndex, this.visibilityDistance);
                    float targetDist = Vector3.Distance(transform.position, targetPlayer.transform.position);

                    if (targetDist >= engagementRange)
                    {
                        isOnPursuit = true;
                        if (GoToTarget(targetPlayer.transform)) //approah target//
                        {
                        }
                    }
                    else
                    {
                        if (isOnPursuit)
                        {
                            Stop();
                            isOnPursuit = false;
                        }
                    }
                }


                //save last targets pos//
                if (targetTagName.Equals("Player")) //enemy AI seek stored player pos
                {
                    if (targetLastKnownPosition != targetPlayer.transform)
                        targetLastKnownPosition = targetPlayer.transform;

                    transform.LookAt(targetPlayer.transform);
                    transform.rotation.SetLookRotation(targetPlayer.transform.position);
                }
                else //player's bots seek stored enemy pos
                {
                    if (enemyLastKnownPosition != targetPlayer.transform)
                        enemyLastKnownPosition = targetPlayer.transform;

                    transform.LookAt(targetPlayer.transform); //notmal look at
                }

                //Shooting//
                if (!noAttacking && !MelleeAttack())
                {
                    if (targetTagName.Equals("Player") && targetPlayer.name.Equals("MainPlayer"))
                    {
                        targetAgent.Stop();
                    }
                    ShootGun();
                }

            }
            else //chase down to player//
            {
                // A hider that loses sight goes back to patrol instead of chasing.
                if (isHiding)
                {
                    ResetAIPlayer();
                }
                else
                {
                    isOnPursuit = true;
                    if (GoToTarget(targetPlayer.transform))
                    {
                    }
                }
            }
					
            // A target whose tag no longer matches the hunted tag is dropped, so the next tick
            // finds a new one.
            if (targetPlayer.tag.Equals(targetTagName) == false)
            {
                targetPlayer = null;
            }
        }
    }


	/// <summary>
	/// Runs once per first sighting; after the delay a hider not already on its way picks the
	/// HidePoint furthest from where it stands then.
	/// </summary>
	IEnumerator HideDelay(float sec) 
	{
		yield return new WaitForSeconds (sec);

		if (isHiding && !isHidingActive) 
		{
			isHidingActive = true;
			hidingPoint = FindFurthesHidePoint ().transform;
		}
	}

    /// <summary>
    /// After the delay, any stored sighting sends this agent after that target, even when it is out
    /// of view.
    /// </summary>
    IEnumerator OtherSightDelay(float sec)
    {
        yield return new WaitForSeconds(sec);

        if (targetLastKnownPosition != null)
        {
            isOnAlertPursuit = true; //run to player
            targetPlayer = targetLastKnownPosition.gameObject;
        }
    }

    /// <summary>
    /// Puts the agent back into patrol; the refilled scan counter means the next target scan comes
    /// 21 ticks later.
    /// </summary>
    public void ResetAIPlayer()
    {
        lookEnemyCount = lookEnemyWait;
        isOnPursuit = false;
        agentLife.isAttacked = false;
        isPatroling = true;
        isOnAlertPursuit = false;
        Stop();
    }

    /// <summary>
    /// The patrol branch goes to this point next; arrival then continues the normal patrol order
    /// from it.
    /// </summary>
    public void setCurrentPatrolPoint(Transform newPatrolPoint)
    {
        patrolPoint = newPatrolPoint;
    }

    /// <summary>
    /// Halts the agent, plays idle (alert pose while chasing) and drops its speed back to walking.
    /// </summary>
    void Stop()
    {
        agent.Stop();
        playerObject.IdleNM_Agent(isOnPursuit);
        agent.speed = playerObject.walkSpeed;
    }

    /// <summary>
    /// Returns the nearest PatrolPoint more than 1 unit away that is not the current point, or null
    /// when none qualifies.
    /// </summary>
    protected GameObject GetNextPatrolPoint() /* finds the nearest patrol */
    {
        GameObject[] patrols = GameObject.FindGameObjectsWithTag("PatrolPoint");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;

        foreach (GameObject patrol in patrols)
        {
            float curDistance = Vector3.Distance(patrol.transform.position, transform.position);
            if ((curDistance < distance) && ((curDistance > 1f)) && (patrol.transform != patrolPoint))
            {
                closest = patrol;
                distance = curDistance;
            }
        }

        return closest;
    }

    /// <summary>
    /// Nearest living, non-stealth object with the hunted tag. Searching also strips stealth from
    /// any candidate within 4 units, so a nearby hider becomes a target. Sleeping candidates are
    /// not excluded.
    /// </summary>
    protected GameObject FindClosestTarget() /* finds the nearest player */
    {
        GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag(targetTagName);
        GameObject closest = null;
        float distance = Mathf.Infinity;

        foreach (GameObject possibleTarget in possibleTargets)
        {
            float curDistance = Vector3.Distance(possibleTarget.transform.position, transform.position);
            LifeScript life = possibleTarget.GetComponent<LifeScript>();

            if (life.isStealth && curDistance <= 4f)
            {
                life.isStealth = false;
            }

            if ((curDistance < distance) && !life.isDead && !life.isStealth)
            { //get closest
                closest = possibleTarget;
                distance = curDistance;
            }
        }

        return closest;
    }

    /// <summary>
    /// Keeps candidates that are alive, not stealthed, not named as dummies and hit by the sight
    /// raycast; each candidate's check re-aims the head look point.
    /// </summary>
    protected GameObject FindClosestVisibleTarget() /* finds the nearest visible player */
    {
        GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag(targetTagName);
        GameObject closest = null;
        float distance = Mathf.Infinity;

        foreach (GameObject possibleTarget in possibleTargets)
        {
            float curDistance = Vector3.Distance(possibleTarget.transform.position, transform.position);
            LifeScript life = possibleTarget.GetComponent<LifeScript>();

            if (life.isStealth && curDistance <= 4f)
            {
                life.isStealth = false;
            }
                
            if (!life.isDead && isTargetOnSight(possibleTarget.transform) && !possibleTarget.name.Equals("DummyPlayer") && !possibleTarget.name.Equals("DummyBody") && !life.isStealth)
            {
                closest = possibleTarget;
                distance = curDistance;
            }
        }

        return closest;
    }


    /// <summary>
    /// Nearest SoundFlag, skipping any flag placed exactly at the world origin; null if none
    /// remain.
    /// </summary>
    protected GameObject FindClosestSoundSenseFlag() /* finds the nearest sound sensored object */
    {
        GameObject[] possibleSoundFlagsObj = GameObject.FindGameObjectsWithTag("SoundFlag");
        GameObject closest = null;
        float distance = Mathf.Infinity;

        foreach (GameObject possibleTarget in possibleSoundFlagsObj)
        {
            if (possibleTarget.transform.position == Vector3.zero)
            {
                continue;
            }
            else
            {
                float curDistance = Vector3.Distance(possibleTarget.transform.position, transform.position);

                if ((curDistance < distance))
                { //get closest
                    closest = possibleTarget;
                    distance = curDistance;
                }
            }
        }

        return closest;
    }

	/// <summary>
	/// Furthest HidePoint that is not the current hiding point, again skipping the world origin;
	/// null if none remain.
	/// </summary>
	protected GameObject FindFurthesHidePoint() /* finds the furthest hiding point */
	{
		GameObject[] possibleHidePointObj = GameObject.FindGameObjectsWithTag("HidePoint");
		GameObject furthest = null;
		float distance = 0f;

		foreach (GameObject possibleTarget in possibleHidePointObj)
		{
			if (possibleTarget.transform.position == Vector3.zero)
			{
				continue;
			}
			else
			{
				float curDistance = Vector3.Distance(possibleTarget.transform.position, transform.position);

				if ((curDistance > distance) && hidingPoint != possibleTarget.transform)
				{ //get furthest
					furthest = possibleTarget;
					distance = curDistance;
				}
			}
		}

		return furthest;
	}

    /// <summary>
    /// Sets the destination, picks the movement animation from the agent's speed, and reports
    /// arrival. It returns true only when SetDestination succeeds, the remaining distance is 1 or
    /// less and the shared check counter has run out.
    /// </summary>
    protected bool GoToTarget(Transform target) /* goes to the given target */
    {
        if (target == null) return false;
        Vector3 newTargetLocation = target.position;

        //adjust target local position for each AI on player's position//
        if (target.tag.Equals("SoundFlag"))
        {
            // Random offsets of up to 5 units per axis spread several agents around one sound flag
            // instead of stacking them on it; Random.Range with ints excludes the upper bound.
            // They are drawn once for each place the flag is put.
            if (target.position != soundFlagPosition)
            {
                soundFlagPosition = target.position;
                soundFlagOffset = new Vector3(UnityEngine.Random.Range(-6, 6), 0, UnityEngine.Random.Range(-6, 6));
            }
            newTargetLocation += soundFlagOffset;
        }

        if (agent.SetDestination(newTargetLocation))
        {
            bool isOnAlertMode = false;
			
			// Enemy agents count as alert while a player sighting is stored or the sound alert is
			// major; player-side bots count as alert while an enemy sighting is stored.
			if (targetTagName.Equals ("Player"))
			{
				if(targetLastKnownPosition != null || soundAllertLevel == 2)
				{
					isOnAlertMode = true; //aggresive
				}
			}
			else //for player's bots only
			{
				if(enemyLastKnownPosition != null)
				{
					isOnAlertMode = true; //aggresive
				}
			}
				
            // Speed above 2.5 runs; between 0.2 and 2.5 walks with the blend capped at 1, so 0.6
            // gives 0.6 and 1.8 gives 1.0; exactly 0 with a short wait left is bored; anything
            // else, such as 0.1 or exactly 2.5, falls through to idle.
            float targetSpeed = Mathf.Abs(agent.velocity.magnitude);
            if (Mathf.Abs(targetSpeed) > 2.5f)
            {
                playerObject.RunningNM_Agent();
                playerSounds.PlayAIFootStep(0.12f);
            }
            else if (targetSpeed < 2.5f && targetSpeed > 0.2f)
            {
                float walkSpeed = 1.0f;
                if (targetSpeed < 1.0f)
                {
                    walkSpeed = targetSpeed;
                }
                playerObject.WalkingNM_Agent(walkSpeed, isOnAlertMode);
                playerSounds.PlayAIFootStep(0.33f);
            }
            else if (targetSpeed == 0 && patrolWaitCount <= 20)
            {
                playerObject.BoredNM_Agent();
            }
            else
            {
                playerObject.IdleNM_Agent(isOnAlertMode);
            }

            if (agent.remainingDistance <= 1f && distanceChkWait <= 0)
            {
                distanceChkWait = 10;
                return true;
            }

            distanceChkWait -= 1;
        }

        return false;
    }

    void ShootGun()
    {
        // An unarmed agent neither fires nor runs down its shot counter.
        if (!playerObject.IsArmedNM_Agent())
        {
            return;
        }

		if (gunShootPauseCount <= 0)
		{
			playerObject.ShootGunNM_Agent();
			gunShootPauseCount = shootInterval;
		}
		else 
		{
			gunShootPauseCount -= 1;
		}
    }


    bool MelleeAttack()
    {
        // When the hit animation resets, the cycle starts over from 20 and the target is held in
        // place.
        if (playerObject.hitAnimReset)
        {
            melleeAttackPauseCount = 20;
            targetAgent.Stop();
        }

		if (targetDistance < 0.9f)
        {
            if (melleeAttackPauseCount == 0)
            {
				playerObject.MeleeAttackButNM_Agent();
            }

            // From -20 to -30 the target is pushed away from the attacker's head along their
            // offset; with a 0.02 s step that offset is scaled by 20.
            if (melleeAttackPauseCount <= -20)
            {
                if (melleeAttackPauseCount == -20 && targetDistance < 0.9f) //final attack hit detection
                {
                    targetPlayer.SendMessage("MeleeHitStrong", 50f);
                    
					// hit effect on target
					Vector3 effectPosition = new Vector3 (targetAgent.transform.position.x, targetAgent.transform.position.y + 1f, targetAgent.transform.position.z);
					Instantiate(meleeHitEffectPrefab, effectPosition, Quaternion.identity);

                    playerObject.MeleeAttackSoundNM_Agent();
                }

                if (melleeAttackPauseCount <= -20 && targetAgent.enabled)
                {
					targetAgent.SetDestination (targetAgent.transform.position + (targetAgent.transform.position - playerObject.headLookPoint.transform.position) * Time.deltaTime * 1000);
                }

                if (melleeAttackPauseCount <= -30)
                {
                    melleeAttackPauseCount = 20;
                    targetAgent.Stop();
                }
            }

            melleeAttackPauseCount -= 1;
            
            return true;
        }
        else
        {
            // Leaving melee range mid-cycle restarts the wind-up and stops the target.
            if (melleeAttackPauseCount < 20)
            {
                melleeAttackPauseCount = 20;
                targetAgent.Stop();
            }
        }
        
        return false;
    }

    bool isTargetOnSight(Transform target)
    {
        // Dummies are never seen, and looking at one clears the sound alert and the shared enemy
        // sighting.
        if (target.name.Equals("DummyBody") || target.name.Equals("DummyPlayer"))
        {
            soundAllertLevel = 0;
            enemyLastKnownPosition = null;
            return false;
        }

        NavMeshAgent navTarget = target.GetComponent<NavMeshAgent>();
        // Aims at 65% of the target's agent height, e.g. 1.3 units above the root for a height of
        // 2; the target must carry a NavMeshAgent.
        float pos = navTarget.height * 0.65f;


        //Aim at Target//
        Vector3 targetLocalPosition = new Vector3(target.transform.position.x, target.transform.position.y + pos, target.transform.position.z);
        playerObject.headLookPoint.LookAt(targetLocalPosition);
        if (showDebugTargetTrail)
        {
            //draw debug target trail follow target pos
            targetTrail.SetPosition(0, playerObject.headLookPoint.transform.position);
            targetTrail.SetPosition(1, targetLocalPosition);
        }
        Ray targetRay = new Ray(playerObject.headLookPoint.position, playerObject.headLookPoint.forward);

        RaycastHit hit;
        // A 40-unit ray along the head's facing counts as a sighting only when the first thing hit
        // has a root tagged as the hunted side's body or head; any closer object blocks it.
        if (Physics.Raycast(targetRay, out hit, 40))
        {
            string hitRootTag = hit.transform.root.gameObject.tag;

            if (targetTagName.Equals("Player"))
            {
                if (hitRootTag.Equals("Player") || hitRootTag.Equals("PlayerHead"))
                {
                    targetDistance = hit.distance;
                    return true;
                }
            }
            else
            {
                if (hitRootTag.Equals("Body") || hitRootTag.Equals("Head"))
                {
                    targetDistance = hit.distance;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Visible means within 85 degrees of facing on either side, within visibilityDistance and hit
    /// by the sight ray. The ray is cast every call, so head aim and targetDistance change even
    /// when the angle test fails.
    /// </summary>
    bool isOnFieldOfView(Transform target)
    {
        Vector3 relTargetDirection = target.position - transform.position;
        Vector3 forwardDirection = transform.forward;
		float fov = 85f;
        float angleToTarget = Vector3.Angle(relTargetDirection, forwardDirection);
        float distanceToTarget = Vector3.Distance(target.position, transform.position);
        bool isVisible = isTargetOnSight(target);

        if (angleToTarget <= fov && distanceToTarget <= visibilityDistance && isVisible)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same aim point as isTargetOnSight, with Vector3.zero returned for a target without a
    /// NavMeshAgent.
    /// </summary>
    Vector3 getAdjustedYTargetPos(Transform target)
    {
        NavMeshAgent navTarget = target.GetComponent<NavMeshAgent>();
        if (navTarget == null)
        {
            return Vector3.zero;
        }

        float pos = navTarget.height * 0.65f;


        //Aim at Target//
        return new Vector3(target.transform.position.x, target.transform.position.y + pos, target.transform.position.z);
    }

    /// <summary>
    /// Called before Start has run, there is no agent yet, so the message is ignored.
    /// </summary>
    public void SoundSenseMsg(int allertLevel)
    {
        if (agent == null)
        {
            return;
        }

        if (!noLooking)
        {
            // A minor alert cannot downgrade a major one: it applies only at level 1 or below and
            // sets walking speed, while a major alert applies at any level and sets running speed.
            if (allertLevel == 1 && (soundAllertLevel <= 1))
            {
                if (!ignoreMinorAllert)
                {
                    agent.speed = playerObject.walkSpeed; //walk
                    soundAllertLevel = 1;
					isSoundDetected = true;
                }
            }
			else if (allertLevel == 2 && !ignoreMajorAllert)
            {
                agent.speed = playerObject.runSpeed; //run
                soundAllertLevel = 2;
				isSoundDetected = true;
            }
        }
    }
}
