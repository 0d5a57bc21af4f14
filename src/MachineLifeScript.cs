/*
 * Handles health and destruction for machines, with hit methods like LifeScript's but no
 * animations or sleep. Damaging hits subtract armor-reduced damage from remainingLife and call
 * PlayDead at zero, which disables the collider and bumps the static tank or vehicle counters by
 * name. FixedUpdate then runs a 260-step death sequence with smoke, optional explosions and, for
 * destructible machines, sinking and final destruction. It also runs the EMP timer and the main
 * player's attacked timer.
 */
using UnityEngine;

//This is for the machine with RPGMachineController script
public class MachineLifeScript : MonoBehaviour {
	public float life=100;
	public float armor = 10;
	
	public float hearingSensitivity = 1.0f;
	
    public bool isDead=false;
	/// <summary>
	/// Steps left after death; FixedUpdate adds smoke at 200, sinking from 100 and removal at 0.
	/// </summary>
	int destroyCount = 260;
	
	public bool isAttacked;
	
	public static int enemyTankCount = 0;
    public static int enemyVehicleCount = 0;
	public static int empHitCount = 0;

    /// <summary>
    /// Only destructible machines sink, get the sinking-branch explosion and are destroyed at 0.
    /// </summary>
    public bool isDestructible;
    public bool isExplosive;
    /// <summary>
    /// Starts the sinking branch on the first step after death instead of at 100.
    /// </summary>
    public bool instantExplode;
    /// <summary>
    /// Melee hits still mark the machine attacked but deal no damage.
    /// </summary>
    public bool disableMelleeDamage;

    public GameObject smokesPrefab;
    public GameObject destroyExplosion;

    public float remainingLife;
	
	private float moveDownPosition;	
	private RpgCharachterScript charObject;	
	private AI_StateMarksScript ai_State;
    private SoundSensingFlagsScript senseSound;

    /// <summary>
    /// Guards only the sinking-branch explosion, so it is spawned once however many steps that
    /// branch runs.
    /// </summary>
    bool isExploded = false;

    [HideInInspector]
    public bool isEMPhit;
    [HideInInspector]
    public bool isAI;

    readonly int EMPhitDuration = 260;
    int EMPhitDurationCount = 260;

    int resetIsAttackedCounter;
    int resetIsAttacked = 700;

    void Awake()
    {		
		if(name.Equals("MainPlayer")){
			life = GameDataScript.getRemainingLife();
		}
	}
	
	
	// Use this for initialization
	void Start () {
        resetIsAttackedCounter = resetIsAttacked;

        remainingLife = life;

        ai_State = GetComponent<AI_StateMarksScript>();
        charObject = GetComponent<RpgCharachterScript>();
        senseSound = GetComponent<SoundSensingFlagsScript>();

        if (charObject != null)
        {
            isAI = charObject.isAI;
        }

        isExploded = false;
				
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if (isDead)
        {
            // Trace for an explosive, destructible machine: explosion with smoke at 200, another
            // when the count reaches 100, then sinking until destruction at 0. With
            // instantExplode, the sinking-branch explosion comes on the first step and the one at
            // 200 follows.
            if (destroyCount <= 100 || instantExplode)
            {
                if (isDestructible)
                {
                    if (isExplosive && !isExploded)
                    {
                        GameObject explosion = (GameObject)Instantiate(destroyExplosion, transform.position, Quaternion.identity);
                        explosion.transform.SetParent(transform);
                        isExploded = true;
                    }

                    moveDownPosition = Mathf.Lerp(moveDownPosition, -0.1f, Time.deltaTime / 20);
                    transform.position = new Vector3(transform.position.x, transform.position.y + moveDownPosition, transform.position.z);
                }                
            }

            // Non-destructible machines pass 0 and keep counting down.
            if (destroyCount == 0 && isDestructible)
            {
                Destroy(gameObject);
            }
            else if (destroyCount == 200)
            {
                GameObject smokes = (GameObject)Instantiate(smokesPrefab, transform.position, Quaternion.identity);
                smokes.transform.SetParent(transform);

                if (isExplosive)
                {
                    GameObject explosion = (GameObject)Instantiate(destroyExplosion, transform.position, Quaternion.identity);
                    explosion.transform.SetParent(transform);
                }
			
                destroyCount--;
            }
            else
            {
                destroyCount--;
            }
        }

        // There is no immunity here; the EMP flag clears after 260 steps.
        if (isEMPhit)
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
		
		// As in LifeScript, only the main player's attacked flag times out, 700 steps after its
		// last hit.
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
    /// Same path as the other hits; the empty else leaves a surviving machine with no reaction.
    /// </summary>
    public void ObjectBreakHit(float damage)
    {
        isAttacked = true;

        resetIsAttackedCounter = resetIsAttacked;

        if (isDead)
        {
            return;
        }

        if (damage <= 0)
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
        }
    }
	
	public void BulletHit(float damage){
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
        else
        {            
        }
	}
	
	public void BulletHitStrong(float damage){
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
        else
        {			
        }
	}
	
	public void CannonHit(float damage){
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
        else
        {			
        }
	}
	
	public void MeleeHit(float damage){
		isAttacked = true;
		
        resetIsAttackedCounter = resetIsAttacked;

        // The attacked flag and timer are already set before this check.
        if (disableMelleeDamage)
        {
            return;
        }
		
        if (isDead)
        {
            return;
        }

        // There is no zero-damage guard. Damage 0 minus a roll of at least 3 is negative and is
        // raised to 1, so it costs 1 life.
        remainingLife -= armoredDamage(damage);
     
		if (remainingLife <= 0)
        {
            PlayDead(1.0f);
        }
        else
        {            
        }
	}
	
	public void MeleeHitStrong(float damage){
		isAttacked = true;

        resetIsAttackedCounter = resetIsAttacked;

        if (disableMelleeDamage)
        {
            return;
        }
		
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
        }
	}

    public void EMPHit(float damage)
    {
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

        if (remainingLife <= 0)
        {
            PlayDead(0.2f);
        }
        else
        {            
            // Restarts the 260-step EMP timer even if one is running.
            EMPhitDurationCount = EMPhitDuration;
            isEMPhit = true;
        }
    }
	
	/// <summary>
	/// Machines cannot be put to sleep; both sleep messages are accepted and ignored.
	/// </summary>
	public void SleepHit(float damage){		
	}
	
	public void PlayerSleepHit(){
	}
	
	private void PlayDead(float speed){
        isDead = true;

        // Disables the collider; unlike LifeScript, there is no animation, navigation or sleep
        // handling.
        collider.enabled = false;
		
		
        if (name.Equals("MainPlayer") && isDead)
        {
            MusicScript gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
            gameMusic.setHeartBeatMusic();

            GameDataScript.addNumOfPlayerDeaths(); //update how many times player has died so far.        
        }

        // The name checks are independent, so a name containing both tags bumps both counters.
        if (name.Contains("AI_Panzer"))
        {
            enemyTankCount++;
        }
        if (name.Contains("AI_Vehicle"))
        {
            enemyVehicleCount++;
        }		
	}
	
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
	
	private float armoredDamage(float damage){
        Debug.Log("Hit test");
		// Rolls from 3 to armor: damage 15 with armor 10 and a roll of 4 deals 11, and negative
		// results become 1. Each call also logs a line.
		float randomArmorProtection = UnityEngine.Random.Range(3,armor);
        float realDamage = damage - randomArmorProtection;

        if (realDamage < 0)
        {
            realDamage = 1;
        }
		
		return realDamage;
	}
	
	public void setLife(int lifeValue, int armorValue){		
		life = lifeValue;
		// Unlike LifeScript, armor is always replaced.
		armor = armorValue;
		remainingLife = lifeValue;
	}	
}
