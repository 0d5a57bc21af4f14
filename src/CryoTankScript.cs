/*
 * Runs an explosive object that can be a tank, a time bomb or a land mine. Damage messages, a
 * fixed-step countdown or a trigger contact all lead to Explode. Explode sets isDead, spawns the
 * effect and sound tag, and schedules freeze damage for enemies and then players. It then hides
 * the object and destroys it three seconds later. Update shows or hides the defuse dialog by
 * player distance and pushes the blink rate that FixedUpdate sets to the red light, while
 * isStopped and isDead gate both the countdown and Explode.
 */
using UnityEngine;
using System.Collections;

public class CryoTankScript : MonoBehaviour {
	
	public float life = 1.0f;
	public bool isTimeBomb = false;
	public bool islandMine = false;
	public float bombRange = 10.0f;
	public float bombDamage = 10.0f;
	public float timeTickSec = 30.0f;
	public bool doRaycast = false;
	[HideInInspector]
	public bool isDead = false;
	[HideInInspector]
	public bool isStopped = false;
	public GameObject explosionEffectPrefab = null;
	[HideInInspector]
	public GameObject ignitorEffectPrefab = null;
	[HideInInspector]
	public bool isIgnitor = false;
	[HideInInspector]
	public bool isDefusable = false;
	public ParticleSystem bombRedLight = null;
	public Transform soundTagBomb =  null;
	
	private int explodeCounter = 0;
	private int partEmmissionRate = 1;
	
	public static int gazTankExplosionsCount = 0;
	
	private bool isDefuseUIShown = false;
	private BombDefusalDialog defuseDialog = null;
	
	private DetonatorForce bombForce = null;
	
	// Use this for initialization
	void  Awake () {
		// Only objects whose name contains "Bomb" look up the HUD defuse dialog; Update uses it
		// only when isDefusable is set.
		if(name.Contains("Bomb")) {
			defuseDialog = GameObject.Find("/HUDCamera/BOMBDEFUSALDialog/").GetComponent<BombDefusalDialog>();
		}
		
		if(bombRedLight == null) {
			// Without an assigned light, the ParticleSystem on this same GameObject serves as the
			// blinking light.
			bombRedLight = particleSystem;
		}
		
		if(islandMine) {
			// A mine starts dark, and FixedUpdate skips mines, so its countdown never runs.
			bombRedLight.enableEmission = false;
		}
	}
	
	
	void Start () {
		// Converts seconds to fixed steps assuming 50 per second, so 30 s gives 1500 ticks.
		explodeCounter = (int)(timeTickSec * 50);      // 50 fps
	}
	
	
	void FixedUpdate () {
		
		if(isTimeBomb && !isDead && !isStopped && !islandMine) {
		
			if(bombRedLight != null) {
				// The checks run in order and the last match wins: with 1500 ticks the rate
				// becomes 2 at 750 or fewer, 3 at 375 and 4 at 250.
				if(explodeCounter <= ((int)(timeTickSec * 50)) / 2) {
				 partEmmissionRate = 2;
				}
							
				if (explodeCounter <= ((int)(timeTickSec * 50)) / 4) {
					partEmmissionRate = 3;
				}
							
				if(explodeCounter <= ((int)(timeTickSec * 50)) / 6) {
					partEmmissionRate = 4;
				}
			}
			
			if(explodeCounter == 0) {
				Explode();
				// Clearing isTimeBomb stops the countdown branch after it reaches zero.
				isTimeBomb = false;
			}
			else {
				explodeCounter--;
			}
			
		} 
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(isDefusable) {
			float dist = Vector3.Distance(transform.position, GameDataScript.mainPlayer.transform.position);
			
			// The flag makes show and hide fire only when the player crosses the 1-unit boundary,
			// not on every frame, and both reset the static defusing state.
			if(dist <= 1.0f && !isDefuseUIShown) {
				Debug.Log("Show Defuse UI");
				
				isDefuseUIShown = true;
				defuseDialog.showDefuseUI();
				defuseDialog.setBombObject(this.gameObject);
				BombDefusalScript.isDefusing = false;
			}
			else if(dist > 1.0f && isDefuseUIShown) {
				Debug.Log("Hide Defuse UI");
				
				isDefuseUIShown = false;
				defuseDialog.hideDefuseUI();
				BombDefusalScript.isDefusing = false;
			}
			
			
			if(isDefuseUIShown) {
				// The dialog receives the remaining fixed-step ticks, not seconds.
				defuseDialog.setTimer(explodeCounter);
			}
			
			if(bombRedLight != null && bombRedLight.enableEmission && isStopped) {
				bombRedLight.enableEmission = false;
			}
		}
		
		if(bombRedLight != null) {
			// Applied every frame, so the rate from FixedUpdate shows up at most one frame later.
			bombRedLight.emissionRate = partEmmissionRate;
		}
		
	}
	
	
	IEnumerator TimedExplode(float sec) {
		
		yield return new WaitForSeconds(sec);
		Explode();		
		
	} 
	
		
	/// <summary>
	/// Any hit that takes life to zero or below schedules Explode. Several hits inside the 0.1 s
	/// delay can start several coroutines, but the isDead guard in Explode lets only the first one
	/// act.
	/// </summary>
	public void BulletHit(float damage) {
		if(isDead) return;
		
		life -= damage;
		if(life <= 0.0) {
			StartCoroutine(TimedExplode(0.1f));
		}
	}
	
	/// <summary>
	/// Handled exactly like BulletHit.
	/// </summary>
	public void BulletHitStrong(float damage) {
		if(isDead) return;
		
		life -= damage;
		if(life <= 0.0) {
			StartCoroutine(TimedExplode(0.1f));
		}
	}
	
	public void ObjectBreakHit(float damage) {
		if(isDead) return;
		
		// Zero or negative break damage is ignored, so it can never raise life.
		if(damage <= 0) return;
		
		life -= damage;
		if(life <= 0.0) {
			StartCoroutine(TimedExplode(0.1f));
		}
	}
	
	/// <summary>
	/// Melee hits do nothing to this object.
	/// </summary>
	public void MeleeHit(float damage) {
		
	}
	
	public void MeleeHitStrong(float damage) {
		
	}
	
	
	
	void Explode() {
		// A stopped (defused) bomb never explodes, whatever triggers it, and a spent one never
		// again.
		if(isStopped || isDead) return;
		
		// The static counter is shared by all instances and counts only objects named exactly
		// "Gaz_tank".
		if(name.Equals("Gaz_tank")) {
			gazTankExplosionsCount++;
		} 
		
		Instantiate(soundTagBomb, transform.position, Quaternion.identity);
		
		isDead = true;
		// Setting isDead first blocks re-entry, and removing the rigidbody stops any further
		// physics movement.
		Destroy(rigidbody);
	
		GameObject flames;
		
		if(isIgnitor) {
			flames = Instantiate(ignitorEffectPrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
		}
		else {
			// The explosion effect keeps its prefab's rotation, while the ignitor effect uses
			// identity.
			flames = Instantiate(explosionEffectPrefab, gameObject.transform.position, explosionEffectPrefab.transform.rotation) as GameObject;
		}
		
		
		if(isIgnitor) {
			bombForce = flames.GetComponent<DetonatorForce>();
			// The force radius reaches one unit past bombRange, for example 11 for the default 10.
			bombForce.radius = bombRange + 1.0f;
		}
		else {
			bombForce = flames.GetComponent<DetonatorForce>();
			if(bombForce != null) {
				bombForce.radius = bombRange + 1.0f;
			}
		}
		
		
	
		if(audio != null && GameDataScript.isSoundOn) {
			if(!audio.isPlaying) {
				audio.Play();
			}
		}
		else {
			Debug.LogError("NO EXPLOSION SOUND!!");
		}
		
		// The delays stagger the damage, so enemies take it at 0.1 s and players at 0.3 s. Both
		// measure from this object's position, which still exists until the 3 s destroy.
		StartCoroutine(FreezeEnemiesOnRangeDelay(0.1f));
		StartCoroutine(FreezePlayerOnRangeDelay(0.3f));
		
		if(renderer != null) {
			 renderer.enabled = false;
		}
		
		// Removing children takes away their visuals and lights along with the hidden renderer.
		foreach(Transform child in gameObject.transform) {
			Destroy(child.gameObject);
		}


		
		
		// The delay keeps the object alive long enough for the freeze coroutines and the sound to
		// finish.
		StartCoroutine(DestroyThisObject(3.0f));
		
	}
	
	IEnumerator DestroyThisObject(float delay) {
		
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}
	
	IEnumerator FreezePlayerOnRangeDelay(float delay) {
		
		yield return new WaitForSeconds(delay);
		FreezePlayerOnRange();
		
	}
	
	IEnumerator DestroyObjectsOnRangeDelay(float delay) {
		
		yield return new WaitForSeconds(delay);
		DestroyObjectsOnRange();
		
	}
	
	IEnumerator FreezeEnemiesOnRangeDelay(float delay) {
		
		yield return new WaitForSeconds(delay);
		FreezeEnemiesOnRange();
		
	}
	
	void FreezeEnemiesOnRange() {
		
		// Only objects tagged "Body" that have a LifeScript, are alive, are within bombRange and
		// have no "Dummy" in their name get FreezeHit with bombDamage.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Body");
		
		
        foreach (GameObject go in enemies) {
			
			float distance = Vector3.Distance(go.transform.position, transform.position);
			
			var bodyScript = go.GetComponent<LifeScript>();
			
			if(bodyScript != null && (!go.name.Contains("Dummy")) && distance <= bombRange && !bodyScript.isDead) {
				
				go.SendMessage("FreezeHit", bombDamage);
				
			}
			
		}
	}
	
	void FreezePlayerOnRange() {
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
        foreach (GameObject go in players) {
			
			float distance = Vector3.Distance(go.transform.position, transform.position);
			var playerScript = go.GetComponent<LifeScript>();
			
			if(distance <= bombRange && !playerScript.isDead) {
				
				go.SendMessage("FreezeHit", bombDamage);
				
			}
			
		}
	}
	
	void DestroyObjectsOnRange() {
		// Breakable objects within range receive ObjectBreakHit, and this script's own handler
		// turns that into a chain explosion for other tanks.
		GameObject[] objects = GameObject.FindGameObjectsWithTag("DObjects");
		
        foreach (GameObject go in objects) {
			
			float distance = Vector3.Distance(go.transform.position, transform.position);
			
			if(distance <= bombRange) {
				go.SendMessage("ObjectBreakHit", bombDamage);
			}
			
		}
	}
	
	
	
	
	
	// Check if target in Line Of Sight
	bool isInLineOfSight(GameObject targetObject, string targetTag) {
		
		// With doRaycast off, every target counts as visible.
		if(!doRaycast) return true;
		
		Vector3 originPoint = new Vector3(transform.position.x, transform.position.y + 0.6f, transform.position.z);
		
		Vector3 targetPoint = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y + 0.8f, targetObject.transform.position.z);
		
		Vector3 fwd = (targetPoint - originPoint);
		
		Ray ray = new Ray(originPoint, fwd);
		
		RaycastHit hit = new RaycastHit();
		
		
		
		// A ray from 0.6 above this object toward 0.8 above the target, up to 200 units, counts as
		// a sighting only if the first hit's root tag matches. A miss returns false.
		if(Physics.Raycast(ray, out hit, 200)) {
			
			var objectTag = hit.transform.root.gameObject.tag;
			
			if(objectTag.Equals(targetTag)) {
				return true;
			}
			
			Debug.DrawLine (originPoint, hit.point, Color.green, 200.0f, false);
			
		}
		
		return false;
	}
	
	
	// Mine explosion
	void OnTriggerEnter(Collider collision) {
		// Only mines react, and any of the four tags sets one off; Explode's guard stops repeat
		// contacts.
		if(!islandMine) return;
		
		if(collision.gameObject.tag.Equals("Head") || 
			collision.gameObject.tag.Equals("Body") || 
			collision.gameObject.tag.Equals("DObjects") || 
			collision.gameObject.tag.Equals("Player")) {
			
			Debug.Log("OnTriggerEnter " + collision.gameObject.tag);
			Explode();
		}
	}

}
