/*
 * A destructible bomb that explodes when its countdown ends, when the target taken from the dog
 * agent comes within explodeDistance, or when hits drain its life. On exploding it spawns a sound
 * marker and an effect and hides itself. After short delays it deals tiered damage to tagged
 * bodies, players and breakable objects, and it destroys itself after 3 s. FixedUpdate works out
 * the red light's emission rate and Update applies it. isStopped freezes the countdown and blocks
 * Explode.
 */
using UnityEngine;
using System.Collections;

public class ProximityBombScript : MonoBehaviour {

	public bool isTimeBomb=false;
	public WatchDogAgentScript dogAgent;
	
	public Transform targetPlayer;
	
	[HideInInspector]
	public bool isDead=false;
	[HideInInspector]
	public bool isStopped=false;
	public GameObject explosionEffectPrefab;
	public GameObject ignitorEffectPrefab;
	public bool isIgnitor=false;
	public ParticleSystem bombRedLight;
	
	public float life=1.0f;
	public float bombRange=10.0f;
	public float bombDamage=2000f;
	
	public float timeTickSec=30.0f;
	public float explodeDistance=2.0f;
	private int explodeCounter;
	
	public Transform soundTagBomb;
	private bool isDefuseUIShown=false;
	private DetonatorForce bombForce;
	
	public static int gazTankExplosionsCount=0;
	
	private int partEmmissionRate=1;
	
	void Awake(){
		if(bombRedLight==null){
			bombRedLight = particleSystem;
		}
	}
	
	void Start () {
		// The countdown drops by one each FixedUpdate, so 50 steps per second matches a 0.02 s
		// fixed timestep; 30 s gives 1500 steps.
		explodeCounter = (int)(timeTickSec * 50.0f);
		partEmmissionRate=0;
	}
	
	void FixedUpdate(){
		if(isTimeBomb && !isDead && !isStopped){
			if(bombRedLight!=null){
				// With 1500 steps the rate becomes 2 at 750 or fewer, 3 at 375, and 4 at 250. The
				// checks run in order, so the last one that holds wins.
				if(explodeCounter <= (int)(timeTickSec * 50.0f)/2 ){
					partEmmissionRate = 2;
				}
				if(explodeCounter <= (int)(timeTickSec * 50.0f)/4 ){
					partEmmissionRate = 3;
				}
				if(explodeCounter <= (int)(timeTickSec * 50.0f)/6 ){
					partEmmissionRate = 4;
				}
			}
					
			// Clearing isTimeBomb stops further countdown steps after the explosion.
			if(explodeCounter==0){
				Explode();
				isTimeBomb = false;
			}else{
				explodeCounter--;	
			}
			
		}
		
		// dogAgent must be assigned, because it is read every fixed step, on timed bombs too.
		// Whenever a target exists, the block below overwrites the rate with 2 or 0, so the
		// countdown's faster blinking shows only when there is no target.
		targetPlayer = dogAgent.dogTarget;
			
		if(targetPlayer!=null && !isDead){
			float dist = Vector3.Distance(transform.position,targetPlayer.position);
			// With explodeDistance 2 the bomb explodes within 2 units and blinks at rate 2 up to 6
			// units away.
			if(dist <= explodeDistance){
				Explode();
				isTimeBomb = false;
			}
			if(dist <= (explodeDistance * 3.0f)  ){
				partEmmissionRate=2;
			}else{
				partEmmissionRate=0;
			}
			
		}
		
		
		
	}
	
	void Update(){
		if(bombRedLight!=null){
			bombRedLight.emissionRate = partEmmissionRate;			
		}
	}
	
	/// <summary>
	/// Several hits before this fires can start several coroutines; Explode's isDead check makes
	/// every later one return.
	/// </summary>
	IEnumerator TimedExplode(float sec){
		yield return new WaitForSeconds(sec);
		Explode();
	}
	
	public void BulletHit(float damage){
		if(isDead)
			return ;
		
		life -= damage;
		
		if(life <= 0f){
			StartCoroutine( TimedExplode(0.1f) );
		} 
	}
	
	public void BulletHitStrong(float damage){
		if(isDead){
			return ;
		}
		
		life -= damage;
		
		if(life <= 0f){
			StartCoroutine( TimedExplode(0.1f) );
		} 
	}
	
	public void ObjectBreakHit(float damage){
		if(isDead){
			return ;
		}
		// Zero or negative damage is ignored here only, not in the two bullet handlers.
		if(damage <= 0)
			return;
		life -= damage;
		
		if(life <= 0f){
			StartCoroutine( TimedExplode(0.1f) );
		} 
	}
	
	/// <summary>
	/// Melee hits have no effect on the bomb.
	/// </summary>
	public void MeleeHit(float damage){
	}
	
	public void MeleeHitStrong(float damage){
	}
	
	private void Explode(){
		
		// A stopped bomb never explodes, whether from the timer, the target, a hit or a delayed
		// call, and a spent one never again.
		if(isStopped || isDead){
			return;
		}
		// The static counter is shared by all bombs and counts only objects named exactly
		// "Gaz_tank".
		if(transform.name.Equals("Gaz_tank"))
			gazTankExplosionsCount++;
		
		Instantiate(soundTagBomb, gameObject.transform.position, Quaternion.identity);
		
		// Set before the delayed damage runs, so hits that arrive during those delays return
		// early.
		isDead = true;
			
		GameObject explosionGO;
		if(isIgnitor){
			explosionGO = (GameObject)Instantiate(ignitorEffectPrefab, gameObject.transform.position, Quaternion.identity);
		}else{
			explosionGO = (GameObject)Instantiate(explosionEffectPrefab, gameObject.transform.position, Quaternion.identity);
		}
		// For ignitors the component is used without a null check, so the ignitor prefab must
		// carry DetonatorForce.
		if(isIgnitor){
			bombForce = explosionGO.GetComponent<DetonatorForce>();
			bombForce.radius = bombRange+1.0f;
		}else{
			bombForce = explosionGO.GetComponent<DetonatorForce>();
			if(bombForce != null){
				bombForce.radius = bombRange+1.0f;	
			}
		}
		
		// The error is also logged when sound is simply turned off.
		if(audio!=null && GameDataScript.isSoundOn){
			if(!audio.isPlaying)
				audio.Play();
		}else{
			Debug.LogError("NO EXPLOSION SOUND!!");	
		}
		
		// Enemies and objects are hit after 0.1 s and players after 0.3 s, all well before the 3 s
		// self-destroy that would stop these coroutines.
		StartCoroutine(KillEnemiesOnRangeDelay(0.1f));
		StartCoroutine(DestroyObjectsOnRangeDelay(0.1f));
		StartCoroutine(KillPlayerOnRangeDelay(0.3f));
		
		if(renderer!=null)
			renderer.enabled = false;
		
		// Children are destroyed at once, while the object itself stays alive so the coroutines
		// can finish.
		foreach (Transform child in gameObject.transform) {
		    Destroy(child.gameObject);
		}
		
		StartCoroutine(DestroyThisObject(3f));
	}
	
	private IEnumerator DestroyThisObject(float delay){
		yield return new WaitForSeconds(delay);
		
		Destroy(gameObject);
	}
	
	private IEnumerator KillPlayerOnRangeDelay(float delay){
		yield return new WaitForSeconds(delay);
		
		KillPlayerOnRange();
	}
	
	private IEnumerator DestroyObjectsOnRangeDelay(float delay){
		yield return new WaitForSeconds(delay);
		
		DestroyObjectsOnRange();
	}
	
	private IEnumerator KillEnemiesOnRangeDelay(float delay){
		yield return new WaitForSeconds(delay);
		
		KillEnemiesOnRange();
	}
	
	private void KillEnemiesOnRange(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Body");
		
		foreach(GameObject enemy in enemies){
			float distance = Vector3.Distance(enemy.transform.position,transform.position);
			LifeScript enemyLivesScript = enemy.GetComponent<LifeScript>();
			if(enemyLivesScript!=null){
				// With bombRange 10, targets up to 10 away take the full 2000, up to 12 away 1000,
				// and up to 17 away a flat 100.
				if(distance <= bombRange && !enemyLivesScript.isDead){	
					enemy.SendMessage("BulletHitStrong",bombDamage);
				}else if(distance <= (bombRange + 2.0f) && !enemyLivesScript.isDead){
					enemy.SendMessage("BulletHitStrong",(bombDamage/2.0f));
				}else if(distance <= (bombRange+7.0f) && !enemyLivesScript.isDead){
					enemy.SendMessage("BulletHitStrong",100f);
				}
			}	
		}
	}
	
	private void KillPlayerOnRange(){
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			float distance = Vector3.Distance(player.transform.position,transform.position);
			LifeScript playerLivesScript = player.GetComponent<LifeScript>();
			// LifeScript is not null-checked here, so every Player-tagged object needs one; the
			// damage tiers are the same as for enemies.
			if(distance <= bombRange && !playerLivesScript.isDead){	
				player.SendMessage("BulletHitStrong",bombDamage);
			}else if(distance <= (bombRange + 2.0f) && !playerLivesScript.isDead){
				player.SendMessage("BulletHitStrong",(bombDamage/2.0f));
			}else if(distance <= (bombRange+7.0f) && !playerLivesScript.isDead){
				player.SendMessage("BulletHitStrong",100f);
			}
		}
	}
	
	private void DestroyObjectsOnRange(){
		GameObject[] dObjects = GameObject.FindGameObjectsWithTag("DObjects");
		
		foreach(GameObject dObj in dObjects){
			float distance = Vector3.Distance(dObj.transform.position,transform.position);
			// Breakable objects are hit only within bombRange, at full damage with no falloff.
			if(distance <= bombRange){	
				dObj.SendMessage("ObjectBreakHit",bombDamage);
			}
		}
	}
}
