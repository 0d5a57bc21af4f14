/*
 * Drives one explosive, which can be a countdown bomb, a land mine that fires on contact, or a
 * charge that blows up once enough damage reaches it through the BulletHit, BulletHitStrong or
 * ObjectBreakHit messages. FixedUpdate counts the fuse down and picks a blink rate, and Update
 * applies that rate to the red-light particles. Update also shows or hides the defusal dialog as
 * the main player crosses one unit of distance. Every path ends in Explode, which marks the bomb
 * dead and spawns the effect. It then schedules delayed area damage to enemies, breakables and
 * players, and removes the object three seconds later. isStopped, which this class only reads, and
 * isDead block any further explosion.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// C4E bomb script.
/// </summary>
public class C4EBombScript : MonoBehaviour
{
	public bool isTimeBomb = false;
	public bool islandMine = false;
	public bool doRaycast = false;
	
	/// <summary>
	/// Set once by Explode; after that, damage messages and further Explode calls are ignored.
	/// </summary>
	[HideInInspector] public bool
		isDead = false;

	/// <summary>
	/// While true, the fuse freezes, Explode does nothing, and a defusable bomb turns its red light
	/// off.
	/// </summary>
	[HideInInspector] public bool
		isStopped = false;

	public GameObject
		explosionEffectPrefab;

	public GameObject
		ignitorEffectPrefab;

	public bool isIgnitor = false;

	public bool isDefusable = false;
	
	public float
		life = 1f;
	
	public float
		bombRange = 10f;
	
	public float
		bombDamage = 2000f;
	
	public ParticleSystem
		bombRedLight;
	
	public Transform
		soundTagBomb;
	
	public float
		timeTickSec = 30f;

	/// <summary>
	/// Emission rate for the red light: 1 until the fuse passes half, then 2, 3 and 4. FixedUpdate
	/// sets it and Update applies it.
	/// </summary>
	private int partEmmissionRate = 1;
	/// <summary>
	/// Remaining fuse counted in FixedUpdate steps; this raw count is also what the defusal
	/// dialog's timer receives.
	/// </summary>
	private int explodeCounter;

	/// <summary>
	/// Lets show and hide run only when the player crosses the one-unit distance, not on every
	/// frame.
	/// </summary>
	private bool isDefuseUIShown;
	
	private BombDefusalDialog defuseDialog;
	
	private DetonatorForce bombForce;


    void Awake()
	{
		// Only objects whose name contains Bomb look up the defusal dialog, so a defusable bomb
		// needs such a name for Update to have a dialog to call.
		if(name.Contains("Bomb")){
			defuseDialog = GameObject.Find("/HUDCamera/BOMBDEFUSALDialog/").GetComponent<BombDefusalDialog>();
		}
		
		// Without an assigned light, the bomb's own particle system blinks instead.
		if(bombRedLight == null){
			bombRedLight = particleSystem;
		}
		
		if(islandMine){
			bombRedLight.enableEmission = false;
		}
	}
	
	void Start(){
		// 50 steps per second matches real seconds only with a 0.02 s fixed timestep; a 30 s fuse
		// gives 1500 steps.
		explodeCounter = (int)(timeTickSec*50f);
	}
	
	void FixedUpdate()
	{
		if(isTimeBomb && !isDead && !isStopped  &&  !islandMine){
			if(bombRedLight != null){
				// The thresholds come from the starting count and are checked in order, so the
				// last one that holds wins. With 1500 steps the rate becomes 2 at 750, 3 at 375
				// and 4 at 250 (1500/6 in integer division).
				if(explodeCounter <= (int)(timeTickSec*50f)/2){
					partEmmissionRate = 2;
				}
				if(explodeCounter <= (int)(timeTickSec*50f)/4){
					partEmmissionRate = 3;
				}
				if(explodeCounter <= (int)(timeTickSec*50f)/6){
					partEmmissionRate = 4;
				}
			}
			
			// Clearing isTimeBomb after the explosion leaves this branch for good; the counter
			// stays at 0.
			if(explodeCounter == 0){
				Explode();
				isTimeBomb = false;
			}else{
				explodeCounter--;
			}
		}
	}

	void Update ()
	{
		if(isDefusable){
			// GameDataScript.mainPlayer must be set for any defusable bomb, since this distance is
			// measured every frame.
			float distFromPlayer = Vector3.Distance(transform.position, GameDataScript.mainPlayer.transform.position);
			
			if(distFromPlayer <= 1f  &&  !isDefuseUIShown){
				Debug.Log("Show Defuse UI");
				isDefuseUIShown = true;
				
				defuseDialog.showDefuseUI();
				defuseDialog.setBombObject(gameObject);
				// Opening and closing the dialog both reset the shared defusing flag, so each
				// approach starts with no defusal in progress.
				BombDefusalScript.isDefusing = false;
				
			}else if(distFromPlayer > 1f  &&  isDefuseUIShown){
				Debug.Log("Hide Defuse UI");
				isDefuseUIShown = false;
				
				defuseDialog.hideDefuseUI();
				BombDefusalScript.isDefusing = false;
			}
			
			if(isDefuseUIShown){	
				// The dialog gets fixed steps, not seconds: 750 means 15 s at 50 steps a second.
				defuseDialog.setTimer(explodeCounter);
			}
			
			if(bombRedLight != null)
				if((bombRedLight.enableEmission == true) && (isStopped == true))
					bombRedLight.enableEmission = false;
		}
		
		if(bombRedLight != null){
			// Applied every frame, even after Explode; bombs that are not counting down keep rate
			// 1.
			bombRedLight.emissionRate = partEmmissionRate;
		}
	}
	
	/// <summary>
	/// Several pending calls are harmless, because Explode returns at once after the first one sets
	/// isDead.
	/// </summary>
	IEnumerator TimedExplode(float sec){
		yield return new WaitForSeconds(sec);
		
		Explode();
	}

	public void BulletHit(float damage)
	{
		if(isDead){
			return;
		}
		
		// The sign of the damage is not checked here, unlike in ObjectBreakHit.
		life -= damage;
		
		if(life <= 0){
			// Each hit that leaves life at or below zero starts its own 0.1 s delayed explosion
			// until isDead is set.
			StartCoroutine(TimedExplode(0.1f));
		}
	}
	
	public void BulletHitStrong(float damage)
	{
		if(isDead){
			return;
		}
		
		life -= damage;
		
		if(life <= 0){
			StartCoroutine(TimedExplode(0.1f));
		}
	}
	
	public void ObjectBreakHit(float damage)
	{
		if(isDead){
			return;
		}
		
		// Zero or negative break damage is ignored.
		if(damage <= 0){
			return;	
		}

		life -= damage;
		
		if(life <= 0){
			StartCoroutine(TimedExplode(0.1f));
		}
	}
	
	/// <summary>
	/// Melee messages are received but leave life unchanged.
	/// </summary>
	public void MeleeHit(float damage){
	}
	
	public void MeleeHitStrong(float damage){
	}
	
	/// <summary>
	/// Shared by all bombs and never reset in this class; it counts explosions of objects named
	/// exactly Gaz_tank.
	/// </summary>
	public static int gazTankExplosionsCount = 0;
	private void Explode()
	{
		// A stopped bomb never explodes, whatever triggers it, and a spent one never again.
		if(isStopped || isDead){
			return;
		}
		
		if(name.Equals("Gaz_tank")){
			gazTankExplosionsCount++;
		}
		
		
		Instantiate(soundTagBomb, transform.position, Quaternion.identity);
		// Set before any effects, so that any later trigger or pending TimedExplode stops at the
		// guard above.
		isDead = true;
		
		// With the rigidbody gone, physics no longer moves the spent object during the three
		// seconds before it is removed.
		Destroy(rigidbody);
		GameObject explosion = null;
		
		if(isIgnitor){
			explosion = Instantiate(ignitorEffectPrefab, gameObject.transform.position,Quaternion.identity) as GameObject;
		}else{
			explosion = Instantiate(explosionEffectPrefab, gameObject.transform.position,Quaternion.identity) as GameObject;
		}
		
		// The ignitor path expects its prefab to carry a DetonatorForce, while the other path
		// allows it to be absent. A bombRange of 10 gives a force radius of 11.
		if(isIgnitor){
			bombForce = explosion.GetComponent<DetonatorForce>();
			bombForce.radius = bombRange+1; //+1 to offset scale
		}else{
			bombForce = explosion.GetComponent<DetonatorForce>();
			
			if(bombForce != null){				
				bombForce.radius = bombRange+1; //+1 to offset scale
			}
		}
		
		// The error is also logged when sound is only switched off, not just when the AudioSource
		// is missing.
		if(audio != null  &&  GameDataScript.isSoundOn){
			if(!audio.isPlaying){
				audio.Play();
			}
		}else{
			Debug.LogError("NO EXPLOSION SOUND!!");
		}
		
        // Enemies and breakables are hit at 0.1 s and players at 0.3 s. Both come well before the
        // object is destroyed at 3 s, which would stop these coroutines.
        StartCoroutine(KillEnemiesOnRangeDelay(0.1f));
		StartCoroutine(DestroyObjectsOnRangeDelay(0.1f));
		StartCoroutine(KillPlayerOnRangeDelay(0.3f));
		
		if(renderer != null){
			renderer.enabled = false;
		}
		
		// Children are removed now, while the object itself stays alive to run the pending
		// coroutines and play its sound.
		foreach (Transform child in gameObject.transform) {
		    Destroy(child.gameObject);
		}
		
		StartCoroutine(DestroyThisObject(3f));
	}
	
	IEnumerator DestroyThisObject(float delay){
		yield return new WaitForSeconds(delay);
		
		Destroy(gameObject);
	}

	IEnumerator KillPlayerOnRangeDelay(float delay){
		yield return new WaitForSeconds(delay);
		
		KillPlayerOnRange();
	}
	
	IEnumerator DestroyObjectsOnRangeDelay(float delay){
		yield return new WaitForSeconds(delay);
		
		DestroyObjectsOnRange();
	}
	
	IEnumerator KillEnemiesOnRangeDelay(float delay){
		yield return new WaitForSeconds(delay);
		
		KillEnemiesOnRange();
	}
	
	/// <summary>
	/// Damage falls off in three bands. With bombRange 10 and bombDamage 2000, a body 8 units away
	/// takes 2000, at 11 it takes 1000, at 15 it takes 100, and at 18 nothing. The two inner bands
	/// need line of sight. Because the bands form an else-if chain, a body inside them with no
	/// sight takes nothing rather than the outer band's 100.
	/// </summary>
	private void KillEnemiesOnRange(){
		GameObject[] enemyBodies = GameObject.FindGameObjectsWithTag("Body");
		
		foreach(GameObject retrievedEnemyBody in enemyBodies){
			
			float distBetween = Vector3.Distance (retrievedEnemyBody.transform.position, this.transform.position);			
			LifeScript lifeScript = retrievedEnemyBody.GetComponent<LifeScript>();
			
			// Only bodies with a LifeScript count, and any whose name contains Dummy are skipped.
			if(lifeScript != null  &&  !(retrievedEnemyBody.name.Contains("Dummy"))){
				
				//Epicenter
				if(distBetween <= bombRange  &&  !lifeScript.isDead){
					if(isInLineOfSight(retrievedEnemyBody, "Body")){
						retrievedEnemyBody.SendMessage("BulletHitStrong",bombDamage);
					}
				}
				
				//Direct hit
				else if(distBetween <= bombRange+2  &&  !lifeScript.isDead){
					if(isInLineOfSight(retrievedEnemyBody, "Body")){
						retrievedEnemyBody.SendMessage("BulletHitStrong",(bombDamage/2));
					}
				}

				//Blast
				else if(distBetween <= bombRange+7  &&  !lifeScript.isDead){
					// The outer band never checks line of sight.
					retrievedEnemyBody.SendMessage("BulletHitStrong",100f);
				}

				
			}
		}
	}
	
	/// <summary>
	/// Uses the same bands as KillEnemiesOnRange, but with no LifeScript null check, so every
	/// Player-tagged object must carry one.
	/// </summary>
	private void KillPlayerOnRange(){
		GameObject[] mainPlayer = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject retrievedPlayerBody in mainPlayer){
			
			float distBetween = Vector3.Distance (retrievedPlayerBody.transform.position, this.transform.position);
			LifeScript lifeScript = retrievedPlayerBody.GetComponent<LifeScript>();
			
			//Epicenter
			if(distBetween <= bombRange  &&  !lifeScript.isDead){
				if(isInLineOfSight(retrievedPlayerBody, "Player")){
					retrievedPlayerBody.SendMessage("BulletHitStrong",bombDamage);
				}
			}
			
			//Direct hit
			else if(distBetween <= bombRange+2  &&  !lifeScript.isDead){
				if(isInLineOfSight(retrievedPlayerBody, "Player")){
					retrievedPlayerBody.SendMessage("BulletHitStrong",(bombDamage/2));
				}
			}

			//Blast
			else if(distBetween <= bombRange+7  &&  !lifeScript.isDead){
				
				retrievedPlayerBody.SendMessage("BulletHitStrong",100f);
			}
				
			
		}
	}
	
	/// <summary>
	/// Breakables have a single band: within bombRange and in sight, they receive the full
	/// bombDamage through ObjectBreakHit.
	/// </summary>
	private void DestroyObjectsOnRange(){
		GameObject[] destructObjects = GameObject.FindGameObjectsWithTag("DObjects");
		
		foreach(GameObject retrievedDestructableObject in destructObjects){
			
			float distBetween = Vector3.Distance (retrievedDestructableObject.transform.position, this.transform.position);			
			
			if(distBetween <= bombRange){
				if(isInLineOfSight(retrievedDestructableObject, "DObjects")){
					retrievedDestructableObject.SendMessage("ObjectBreakHit",bombDamage);
				}
			}
		}
	}
	
	/// <summary>
	/// With doRaycast off, every target counts as visible. Otherwise a ray runs from 0.6 above the
	/// bomb toward 0.8 above the target, for up to 200 units. It passes only if the first collider
	/// hit has a root tagged targetTag, so a blocker or a target beyond 200 units fails.
	/// </summary>
	private bool isInLineOfSight(GameObject targetObject, string targetTag){
		
		if(!doRaycast){
			return true;
		}
		
		Vector3 pivotPoint = new Vector3(transform.position.x, transform.position.y+0.6f, transform.position.z);
		Vector3 targetPoint = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y + 0.8f, targetObject.transform.position.z);
		Vector3 direction = targetPoint-pivotPoint;
		
		Ray ray = new Ray(pivotPoint, direction);
		RaycastHit hit;

		if(Physics.Raycast(ray, out hit, 200)){
			string collideTag = hit.transform.root.gameObject.tag;
			
			if(collideTag.Equals(targetTag)){
				return true;
			}
		}
		return false;
	}
	
	void OnTriggerEnter(Collider collision){
		// Only land mines react to contact; the four tags cover enemy parts, breakables and the
		// player.
		if(!islandMine){
			return;
		}

		if(collision.gameObject.tag.Equals("Head") ||
			collision.gameObject.tag.Equals("Body") ||
			collision.gameObject.tag.Equals("DObjects") ||
			collision.gameObject.tag.Equals("Player")){
			
			Debug.Log("OnTriggerEnter " + collision.gameObject.tag);			
			Explode();
		}
	}

}
