/*
 * Runs an automatic single-barrel turret that targets the closest living Player-tagged object.
 * Once that target is in range and in sight, the turret waits through a warm-up, then pans toward
 * it and fires jittered raycast shots in bursts. Update is a per-frame state machine built on
 * frame counters: warmupCount for the start-up delay, frameCount for the gap between shots, and
 * fireCount with burstPauseCount for the pause after each burst. isTargetOnSight keeps its own
 * counter, so sight is lost only after 60 blocked checks in a row. Each shot routes damage by the
 * tag it hits, then plays sound, drops a sound tag and flashes the muzzle. activeColor is green
 * while engaging and red otherwise.
 */
using UnityEngine;
using System.Collections;


public class CSingleBarrelTurretScript : MonoBehaviour {
	public Transform turretHead;
	public Transform headLookPoint;
	
	public Transform gunPoint1;
	public Transform fireTrail1;
	
	public GameObject activeColor;
	public bool isEnabled = false;
	
	public float bulletDamage = 10000f;
	
	public ParticleSystem hitObjectEffect;
	public ParticleSystem bloodEffect;
	public ParticleSystem metalHitEffect;
	
	public AudioClip fireMgunSound;
	public AudioClip turretOnSound;
	
	public Transform soundTagHGun;
	
	public float attackDistance = 10.0f;
	public float turretPanSpeed = 4f;
	/// <summary>
	/// With 15, a shot fires every 16 frames, because the firing frame only resets the counter.
	/// </summary>
	public int shotInterval = 15;
	
	private Transform targetPlayer;
	
	private TurretLifeScript turretLife;
	
	/// <summary>
	/// The smoothed aim point starts at the world origin, so the first aim swings in from there.
	/// </summary>
	private Vector3 targetLerpValue = Vector3.zero;
	
	private int frameCount = 0;
	private int burstPauseCount = 0;
	private int fireCount = 0;
	
	/// <summary>
	/// Frames to wait after gaining a target; refilled to 20 whenever the target leaves range or
	/// sight.
	/// </summary>
	private int warmupCount = 20;
	/// <summary>
	/// Starts above the 60 cut-off, so the turret counts as blind until a ray first reaches a
	/// player.
	/// </summary>
	private int sightStoppedCount = 100;
	
	void Start()
	{
		gunPoint1.gameObject.SetActiveRecursively(false);
		
		turretLife = GetComponent<TurretLifeScript>();
	}
	
	void Update()
	{
		// A dead turret keeps whatever indicator colour it last had.
		if(turretLife.isDead){
			return;
		}
		
		if(!isEnabled){
			activeColor.renderer.material.color=Color.red;
			return;
		}

		if(turretLife.isEMPhit){
			activeColor.renderer.material.color = Color.red;
			return;
		}
		
		GameObject closestPlayer = FindClosestPlayer();
		targetPlayer = closestPlayer != null ? closestPlayer.transform : null;
		
		if(targetPlayer == null){
			activeColor.renderer.material.color = Color.red;
			return;
		}
		
		float playerDistance = Vector3.Distance(turretHead.position, targetPlayer.position);
		
		// isTargetOnSight runs, and so updates its counter, only when the player is within
		// attackDistance.
		if(playerDistance <= attackDistance  &&  isTargetOnSight(targetPlayer)){
			activeColor.renderer.material.color = Color.green;
			
			if(warmupCount > 0){
				warmupCount--;
				
				//Turret ON sound
				if(warmupCount == 18){
					playTurretOnSound();
				}
				return;
			}
			
			GameDataScript.DisableHidingShadows();
			
			Vector3 newHeadPos = new Vector3(targetPlayer.position.x,targetPlayer.position.y+0.05f,targetPlayer.position.z);
			// The factor is about 4/60 ≈ 0.067 per frame at 60 fps, so the head eases toward the
			// player instead of snapping.
			targetLerpValue = Vector3.Lerp(targetLerpValue, newHeadPos, Time.deltaTime * turretPanSpeed);
			
			turretHead.LookAt(targetLerpValue);
			
			// After 10 shots, the turret holds fire for 40 frames while still aiming, then both
			// counters reset.
			if(fireCount >= 10){
				if(burstPauseCount < 40){
					burstPauseCount++;
				}else{
					fireCount = 0;
					burstPauseCount = 0;
				}
				return;
			}

			if(frameCount < shotInterval){
				frameCount++;
			}else{
				fireRandomShot(gunPoint1,-0.03f,0.03f);
				frameCount = 0;
				fireCount++;
			}
		}else{
		
			// Only the warm-up resets here; the shot and burst counters carry over to the next
			// engagement.
			warmupCount = 20;
			activeColor.renderer.material.color = Color.red;
		}
	}
	
	/// <summary>
	/// Squared distances keep the same order as real ones. Each Player-tagged object needs a
	/// LifeScript, and null comes back when none exist or all are dead.
	/// </summary>
	GameObject FindClosestPlayer() {
	    GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
	    GameObject closest = null;
	    float distance = Mathf.Infinity;
	    Vector3 position = transform.position;
	    
	    foreach (GameObject go in gos) {
	        Vector3 diff = go.transform.position - position;
	        float curDistance = diff.sqrMagnitude;
	        
			LifeScript lifeScript = go.GetComponent<LifeScript>();
			
	        if (curDistance < distance  &&  !lifeScript.isDead) {
	            closest = go;
	            distance = curDistance;
	        }
	    }
	    return closest;
	}
	
	IEnumerator ShowMuzzle1Flash(float distance){
		gunPoint1.gameObject.SetActiveRecursively(true);
		
		// The trail is stretched along z to reach the hit point; a hit 11 units away gives a z
		// scale of 5.
		fireTrail1.localScale = new Vector3(0.1f,0.1f,(distance/2.2f));
		
		yield return new WaitForSeconds(.05f);
		
		gunPoint1.gameObject.SetActiveRecursively(false);
		
		fireTrail1.localScale = new Vector3(0.1f,0.1f,0.1f);
	}
	
	private bool isTargetOnSight(Transform target){
		headLookPoint.LookAt(new Vector3(target.transform.position.x, target.transform.position.y + 1f, target.transform.position.z));
		
		Ray ray = new Ray(headLookPoint.position, headLookPoint.forward);
		RaycastHit hit;
		
		// A ray that hits nothing within 40 units leaves the counter unchanged.
		if(Physics.Raycast(ray,out hit,40)){
			string collideTag = hit.transform.root.gameObject.tag;
				
			if(collideTag.Equals("Player")){
				sightStoppedCount = 0;
			}else{
				sightStoppedCount++;
			}
		}
		
		if(sightStoppedCount >= 60){
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Each axis of the barrel direction gets up to ±0.03 of spread. The tag of the collider hit,
	/// not of its root, picks the reaction. Body and player hits send BulletHit to the root, which
	/// logs an error if nothing there receives it; the other branches need no receiver.
	/// EnergyShield hits only show an effect. A ray that hits nothing within 1000 units does
	/// nothing, yet Update still counts it as a shot.
	/// </summary>
	private void fireRandomShot(Transform origin, float min, float max){
		Vector3 forwardFire = origin.forward;
		forwardFire.x = forwardFire.x+Random.Range(min, max);
		forwardFire.y = forwardFire.y+Random.Range(min, max);
		forwardFire.z = forwardFire.z+Random.Range(min, max);
		
		Ray ray = new Ray(origin.position, forwardFire);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit, 1000)){
			string collideTag = hit.transform.gameObject.tag;
				
			if(collideTag.Equals("Player") || collideTag.Equals("PlayerHead") || collideTag.Equals("Head") || collideTag.Equals("Body")){
				hit.transform.root.SendMessage("BulletHit",bulletDamage);
				
				//Instantiate blood effect
				ParticleSystem tempBlood = Instantiate(bloodEffect,hit.point, Quaternion.identity) as ParticleSystem;
			}else if(collideTag.Equals("MetalBody")){
				hit.transform.root.SendMessage("BulletHit",bulletDamage,SendMessageOptions.DontRequireReceiver);
				
				//Instantiate Metalhit effect
				ParticleSystem tempHitEffect = Instantiate(metalHitEffect,hit.point, Quaternion.identity) as ParticleSystem;
			
			}else if(collideTag.Equals("EnergyShield")){
				//Instantiate Metalhit effect
				ParticleSystem tempHitEffect = Instantiate(metalHitEffect,hit.point, Quaternion.identity) as ParticleSystem;
			}else if(collideTag.Equals("DObjects")){
				
				//Send bullet hit damage
				hit.transform.SendMessage("ObjectBreakHit",bulletDamage,SendMessageOptions.DontRequireReceiver);
				
				//Instantiate hit object effect
				ParticleSystem tempHitEffect = Instantiate(hitObjectEffect,hit.point, Quaternion.identity) as ParticleSystem;
			}else{
				hit.transform.SendMessage("BulletHit",bulletDamage,SendMessageOptions.DontRequireReceiver);
				
				//Instantiate hit object effect
				ParticleSystem tempHitEffect = Instantiate(hitObjectEffect,hit.point, Quaternion.identity) as ParticleSystem;
			}
			
			playFireSound();
			placetagHGun(hit.point);
			
			StartCoroutine(ShowMuzzle1Flash(hit.distance));
		}
	}
	
	void playFireSound(){
		if(audio != null  &&  GameDataScript.isSoundOn == true){
			audio.PlayOneShot(fireMgunSound);
		}
	}
	
	void playTurretOnSound(){
		if(audio != null  &&  GameDataScript.isSoundOn == true){
			audio.PlayOneShot(turretOnSound);
		}
	}
	
	public void placetagHGun(Vector3 position){
		Instantiate(soundTagHGun, position,Quaternion.identity);
	}
}
