/*
 * Tracks health and status effects for a character. Hit methods subtract armor-reduced damage from
 * remainingLife, send a named animation message and call PlayDead once it reaches zero.
 * FixedUpdate then runs per-step countdowns for the death sequence, sleep, EMP and freeze, and the
 * main player's attacked flag. Static counts of sleeping and dead enemies, civilians, dogs and
 * monsters are kept by matching the object's name, and leaveSleepingCount reverses the sleeping
 * ones. With isPassive set, Awake, Start, FixedUpdate, PlayDead and every hit method except
 * PlayerSleepHit return at once.
 */
using UnityEngine;

//Attach this script as a parent object of your character
//Applies to character with Rpg PlayerScript
public class LifeScript : MonoBehaviour {
	public float life=100;
	public float armor = 10;
	
	public float hearingSensitivity = 1.0f;
	
    public bool isDead=false;
    public Collider   headCollider;
	
	/// <summary>
	/// Steps left in the death sequence: a blood puddle at 200, sinking from 100 and destruction at
	/// 0. Sinking and destruction are skipped for MainPlayer.
	/// </summary>
	int destroyCount = 260;

	public GameObject bloodPuddlePrefab;
	
	public bool isAttacked;
	
    public bool isMonster;
    public bool isStealth;
    public bool isEMPimmune;
    public bool isPassive;


    public float remainingLife;
	
	/// <summary>
	/// Static tallies shared by every instance; no code in this class resets them.
	/// </summary>
	public static int enemySleepingCount=0;
	public static int enemyDeadCount=0;
    public static int monsterDeadCount = 0;

    public static int civilianSleepingCount=0;
    public static int civilianDeadCount=0;

    public static int dogSleepingCount=0;
    public static int dogDeadCount=0;

    public static int empHitCount = 0;
		
				
	private float moveDownPosition;	
	private RpgCharachterScript charObject;	
	private AI_StateMarksScript ai_State;
    private SoundSensingFlagsScript senseSound;
	
	/// <summary>
	/// Static; cleared whenever any character here is put to sleep or dies.
	/// </summary>
	public static bool isPlayerOnPursuit =false;
    [HideInInspector]
    public bool isEMPhit;
    [HideInInspector]
    public bool isFreezehit;
    [HideInInspector]
    public bool isAI;
	
	
	/// <summary>
	/// Effect lengths in FixedUpdate steps. Each Count field runs down to 0, which ends the effect
	/// and refills the count.
	/// </summary>
	readonly int EMPhitDuration = 260;
	int EMPhitDurationCount = 260;

    readonly int FreezehitDuration = 1600;
    int FreezehitDurationCount = 1600;
	
	
	int sleepCounter;
    [HideInInspector]
    public bool isSleeping;
    /// <summary>
    /// Sleep length in FixedUpdate steps; sleepCounter runs down from it and is refilled on waking.
    /// </summary>
    readonly int sleepTime = 9000;
	
	int resetIsAttackedCounter;
	/// <summary>
	/// Number of steps the main player stays attacked after its last hit; each hit refills
	/// resetIsAttackedCounter.
	/// </summary>
	int resetIsAttacked = 700;

	
	void Awake(){
		if(isPassive){
			return;
		}
		
		if(name.Equals("MainPlayer")){
			// Awake runs before Start, so the loaded life is what Start copies into remainingLife.
			life = GameDataScript.getRemainingLife();
		}
	}

	// Use this for initialization
	void Start () {
		if(isPassive){
			return;
		}
		
        resetIsAttackedCounter = resetIsAttacked;

        sleepCounter = sleepTime;
		
		remainingLife = life;
		
		ai_State = GetComponent<AI_StateMarksScript>();
        charObject = GetComponent<RpgCharachterScript>();
        senseSound = GetComponent<SoundSensingFlagsScript>();
		
		if(charObject!=null){
            isAI = charObject.isAI;
        }
		
				
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(isPassive){
			return;
		}

        if (isDead)
        {
            if (destroyCount <= 100 && !name.Equals("MainPlayer"))
            {
                // moveDownPosition eases toward -0.1 each step, so the body sinks faster over
                // time. With Time.deltaTime 0.02, the first step moves it down 0.0001.
                moveDownPosition = Mathf.Lerp(moveDownPosition, -0.1f, Time.deltaTime / 20);
                transform.position = new Vector3(transform.position.x, transform.position.y + moveDownPosition, transform.position.z);
            }

            if (destroyCount == 0 && !name.Equals("MainPlayer"))
            {
                Destroy(gameObject);
            }
            else if (destroyCount == 200)
            {
                // The puddle goes under the head's x and z, just above the body's y. This branch
                // also decrements, so it fires once.
                Vector3 bloodPuddlePosition = new Vector3(headCollider.transform.position.x, transform.position.y + 0.01f, headCollider.transform.position.z);
                Instantiate(bloodPuddlePrefab, bloodPuddlePosition, Quaternion.identity);
                destroyCount--;
            }
            else
            {
                destroyCount--;
            }
        }


        if (isSleeping)
        {
            // A sleeping main player skips the rest of FixedUpdate, so its EMP, freeze and
            // attacked timers pause.
            if (name.Equals("MainPlayer"))
            {
                return;
            }

            // Counting down from 9000: the mark appears at 8880, is removed at 250, and the stand
            // animation starts at 120, before waking at 0.
            if (sleepCounter == 120)
            {
                gameObject.SendMessage("StandAnim", 1);
            }

            if (sleepCounter == sleepTime - 120)
            {
                ai_State.showSleepingMark(headCollider.transform);
            }

            if (sleepCounter == 250)
            {
                ai_State.stopSleepingMark();
            }

            // Waking undoes SleepHit: the sleeping count, both colliders and the attacked flag are
            // restored.
            if (sleepCounter <= 0)
            {
                leaveSleepingCount();

                isSleeping = false;
                collider.enabled = true;
                headCollider.enabled = true;
                isAttacked = false;
                sleepCounter = sleepTime;
            }
            else
            {
                sleepCounter--;
            }
        }

        if (isEMPhit && !isEMPimmune)
        {
            if (EMPhitDurationCount <= 0)
            {
                EMPhitDurationCount = EMPhitDuration;
                isEMPhit = false;
            }
            else
            {
                EMPhitDurationCount--;
            }
        }
        else if (isEMPimmune && isEMPhit)
        {
            EMPhitDurationCount = EMPhitDuration;
            isEMPhit = false;
        }

        if (isFreezehit)
        {
            if (FreezehitDurationCount <= 0)
            {
                FreezehitDurationCount = FreezehitDuration;
                isFreezehit = false;
                // The idle animation is skipped for a character that died while frozen.
                if (!isDead)
                {
                    gameObject.SendMessage("BackToIdleAnim", SendMessageOptions.RequireReceiver);
                }
            }
            else
            {
                FreezehitDurationCount--;
            }
        }
		
		// Only the main player's attacked flag times out; for others it stays set until waking
		// clears it.
		if(isAttacked && name.Equals("MainPlayer")){
			if(resetIsAttackedCounter == 0){
				isAttacked = false;
			}
			else{
				resetIsAttackedCounter--;
			}
		}

    }
	
	/// <summary>
	/// The hit methods mark the character attacked before checking for death, so hits on a corpse
	/// or with zero damage still count. All but SleepHit also refill the attacked timer.
	/// </summary>
	public void BulletHit(float damage){
		if(isPassive){
			return;
		}
		
		isAttacked = true;
		
        resetIsAttackedCounter = resetIsAttacked;
		
		if (isDead)
        {
            return;
        }

		if(damage<=0){
			return;
		}
		
		remainingLife -=armoredDamage(damage);
		
		if (remainingLife <= 0)
        {
            PlayDead(1.0f);
        }
        else if (!isSleeping)
        {
            gameObject.SendMessage("BulletHitAnim", SendMessageOptions.RequireReceiver);
        }
	}
	
	public void BulletHitStrong(float damage){
		if(isPassive){
			return;
		}
		
		isAttacked = true;
		
        resetIsAttackedCounter = resetIsAttacked;
		
		if (isDead)
        {
            return;
        }

		if(damage<=0){
			return;
		}
		
		remainingLife -=armoredDamage(damage);
		
		if (remainingLife <= 0)
        {
            PlayDead(1.0f);
        }
        else if (!isSleeping)
        {
            gameObject.SendMessage("BulletHitStrongAnim", SendMessageOptions.RequireReceiver);			
        }
	}
	
	public void CannonHit(float damage){
		if(isPassive){
			return;
		}
		
		isAttacked = true;
		
        resetIsAttackedCounter = resetIsAttacked;
		
		if (isDead)
        {
            return;
        }
		
		if(damage<=0){
			return;
		}
		
		remainingLife -=armoredDamage(damage);
		
		if (remainingLife <= 0)
        {
            PlayDead(1.0f);
        }
        else if (!isSleeping)
        {
            gameObject.SendMessage("CannonHitAnim", SendMessageOptions.RequireReceiver);
        }
	}
	
	/// <summary>
	/// There is no zero-damage guard here. With armor 10, damage 0 minus a roll of at least 3 goes
	/// negative and is raised to 1, so it still costs 1 life.
	/// </summary>
	public void MeleeHit(float damage){
		if(isPassive){
			return;
		}
		
		isAttacked = true;
		
        resetIsAttackedCounter = resetIsAttacked;
		
        if (isDead)
        {
            return;
        }

        remainingLife -= armoredDamage(damage);
     
		if (remainingLife <= 0)
        {
            PlayDead(1.0f);
        }
        else if (!isSleeping)
        {
            gameObject.SendMessage("MeleeHitAnim", SendMessageOptions.RequireReceiver);
        }
	}
	
	public void MeleeHitStrong(float damage){
		if(isPassive){
			return;
		}
		
		isAttacked = true;

        resetIsAttackedCounter = resetIsAttacked;
		
        if (isDead)
        {
            return;
        }

        remainingLife -= armoredDamage(damage);
     
		if (remainingLife <= 0)
        {
            PlayDead(1.0f);
        }
        else
        {
            // Unlike the other hits, this animation also plays while sleeping.
            gameObject.SendMessage("MeleeHitStrongAnim", SendMessageOptions.RequireReceiver);
        }
	}

    public void EMPHit(float damage)
    {
        if (isPassive)
        {
            return;
        }
        isAttacked = true;

        resetIsAttackedCounter = resetIsAttacked;

        if (isDead)
        {
            return;
        }

        if(damage<=0){
			return;
		}
		
		remainingLife -= armoredDamage(damage);

        // An immune character still loses life; the flag set here is cleared in FixedUpdate on the
        // next step.
        if (isEMPimmune)
        {
            isEMPhit = true;
            return;
        }

        MissionMonitor.playerEMPHits++;

        if (remainingLife <= 0)
        {
            PlayDead(0.2f);
        }
        else if (gameObject.layer != 13)
        {
            EMPhitDurationCount = EMPhitDuration;
            isEMPhit = true;
            gameObject.SendMessage("EMPHitAnim", 0.2f);

            PlayerSFXScript playerSounds = GetComponent<PlayerSFXScript>();
            playerSounds.PlayEmpEffect();
        }
    }

    public void FreezeHit(float damage)
    {
        if (isPassive)
        {
            return;
        }

        isAttacked = true;

        resetIsAttackedCounter = resetIsAttacked;

        if (isDead)
        {
            return;
        }

        // Freeze damage bypasses armoredDamage and is applied as is.
        remainingLife -=damage;
        isFreezehit = true;

        if (remainingLife <= 0)
        {
            PlayDead(0.2f);
        }
        else
        {
            FreezehitDurationCount = FreezehitDuration;
            isFreezehit = true;
            gameObject.SendMessage("FreezeHitAnim", 0.01f);
        }
    }
	
	public void SleepHit(float damage){
		if(isPassive){
			return;
		}
		
		isAttacked = true;

        // Objects on layer 13 are only marked attacked; they neither lose life nor sleep.
        if (gameObject.layer == 13)
        {
            return;
        }

        if (isDead)
        {
            return;
        }
		
		// The main player can be put to sleep without losing life.
		if(!name.Equals("MainPlayer")){
			remainingLife -=armoredDamage(damage);
		}

        if (remainingLife <= 0)
        {
            PlayDead(1.0f);
        }
        else
        {
            // Monsters stay awake and only play a hit animation.
            if (isMonster)
            {
                gameObject.SendMessage("BulletHitAnim", SendMessageOptions.RequireReceiver);
            }
            else
            {
                gameObject.SendMessage("SleepAnim", 1);
                isSleeping = true;
                isPlayerOnPursuit = false;
                senseSound.placetagSleeping(transform.position);
                collider.enabled = false;
                headCollider.enabled = false;
            }

            if (name.Contains("AI_Enemy"))
            {
                enemySleepingCount++;
            }
            else if (name.Contains("AI_Civilian"))
            {
                civilianSleepingCount++;
            }
            else if (name.Contains("AI_WatchDog"))
            {
                dogSleepingCount++;
            }
        }
	}
	
	/// <summary>
	/// Starts sleep without touching sleepCounter, colliders or counts; for the main player,
	/// FixedUpdate returns early while this flag is set.
	/// </summary>
	public void PlayerSleepHit(){
		isSleeping = true;
		gameObject.SendMessage("IdleDownAnim",1);		
	}
	
	/// <summary>
	/// Marks death, leaves any sleeping count, disables colliders, starts the death animation at
	/// the given speed and disables the NavMeshAgent. The death sequence itself runs in
	/// FixedUpdate.
	/// </summary>
	private void PlayDead(float speed){
		if(isPassive){
			return;
		}
		
        isDead = true;
        isPlayerOnPursuit = false;

        // A sleeper who dies leaves the sleeping count.
        if (isSleeping)
        {
            isSleeping = false;
            leaveSleepingCount();
        }

        if (collider != null)
        {
            collider.enabled = false;
        }

        if (headCollider != null)
        {
            headCollider.enabled = false;
        }

        gameObject.SendMessage("DeadAnim", speed);
        NavMeshAgent navAgent = gameObject.GetComponent<NavMeshAgent>();
        navAgent.enabled = false;
		
        // The main-player extras, heartbeat music and a recorded death, run only on layer 10.
        if (name.Equals("MainPlayer") && gameObject.layer == 10 && isDead)
        {
            MusicScript gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();            
            gameMusic.setHeartBeatMusic();

            GameDataScript.addNumOfPlayerDeaths(); //update player deaths            
        }

        // The counts are exclusive and checked in this order, so a monster is counted only as a
        // monster, whatever its name.
        if (isMonster)
        {
            monsterDeadCount++;
        }
        else if (name.Contains("AI_Enemy"))
        {
            enemyDeadCount++;
        }
        else if (name.Contains("AI_Civilian"))
        {
            civilianDeadCount++;
		}
        else if (name.Contains("AI_WatchDog"))
        {
            dogDeadCount++;
        }
	}
	
	/// <summary>
	/// Undoes the count added in SleepHit, matched by the same name test.
	/// </summary>
	private void leaveSleepingCount(){
        if (name.Contains("AI_Enemy"))
        {
            enemySleepingCount--;
        }
        else if (name.Contains("AI_Civilian"))
        {
            civilianSleepingCount--;
        }
        else if (name.Contains("AI_WatchDog"))
        {
            dogSleepingCount--;
        }
	}

	/// <summary>
	/// Other characters are flagged attacked when a Player-tagged object enters their trigger; the
	/// main player ignores this.
	/// </summary>
	void OnTriggerEnter(Collider collision){
        if (name.Equals("MainPlayer"))
        {
            return;
        }

        if (collision.gameObject.tag.Equals("Player"))
        {
            isAttacked = true;
        }       

	}
	
	/// <summary>
	/// Armor subtracts a random amount from 3 to armor. Damage 20 with armor 10 and a roll of 6.5
	/// deals 13.5, and any negative result becomes 1.
	/// </summary>
	private float armoredDamage(float damage){
		float randomArmorProtection = UnityEngine.Random.Range(3,armor);
        float realDamage = damage - randomArmorProtection;

        if (realDamage < 0)
        {
            realDamage = 1;
        }

        if (gameObject.layer == 13)
        {
            // Layer 13 replaces that result with damage/armor*50, for example 20/10*50 = 100,
            // ignoring the roll and the floor of 1.
            realDamage = (damage / armor) * 50;
            Debug.Log("ARMOR DAMAGE " + realDamage);

            if (name.Contains("MainPlayer"))
            {
                if (tag.Equals("Player") || tag.Equals("Body"))
                {
                    // For the main player's Player or Body collider, the hit goes to the shared
                    // armor pool instead. remainingLife loses 0 until armorLife reaches 0, and
                    // after that a huge value.
                    PlayerArmorManager.activeArmorManager.armorLife -= realDamage;

                    if (PlayerArmorManager.activeArmorManager.armorLife <= 0)
                    {
                        return 9000000;
                    }

                    return 0;
                }
            }
        }

		return realDamage;
	}
	
	/// <summary>
	/// Resets full and remaining life; armor is kept for layer 13, whose damage formula divides by
	/// it.
	/// </summary>
	public void setLife(int lifeValue, int armorValue){
		life = lifeValue;

        if (gameObject.layer != 13)
        {
            armor = armorValue;
        }

		remainingLife = lifeValue;
	}

    /// <summary>
    /// Clears only the flag; sleepCounter, colliders and sleeping counts stay as they are.
    /// </summary>
    public void wakeUpMessage()
    {
        isSleeping = false;
    }	
}
