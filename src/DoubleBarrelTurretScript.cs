using UnityEngine;
using System.Collections;

/// <summary>
/// Sentry that targets the nearest living Player. After a warmup it fires in turn from its two
/// barrels, one shot every shotInterval frames.
/// </summary>
public class DoubleBarrelTurretScript : MonoBehaviour {
	
	public Transform turretHead = null;
	public Transform headLookPoint = null;      // Origin of Vector and compare target in line of sight
	public Transform gunPoint1 = null;          // 1st gun muzzle
	public Transform gunPoint2 = null;          // 2nd gun muzzle
	public Transform fireTrail1 = null;			// 1st gun fire trail
	public Transform fireTrail2 = null;			// 2nd gun fire trail
	public GameObject activeColor = null;
	public bool isEnabled = false;
	public ParticleSystem hitObjectEffect = null;
	public ParticleSystem bloodEffect = null;
	public ParticleSystem metalHitEffect = null;
	public AudioClip fireMgunSound = null;
	public AudioClip turretOnSound = null;
	public Transform soundTagHGun = null;
	
	private Transform targetPlayer = null;
	private TurretLifeScript turretLife = null;
	
	public float bulletDamage = 10000.0f;       // Damage for each bullet
	public float attackDistance = 10.0f;        // Firing range 
	public float turretPanSpeed = 4.0f;         // The speed at which the turret follows the target by
	public int shotInterval = 15;               // Interval count in frames between each shot
	
	private Vector3 targetLerpValue = Vector3.zero;   // Where the turret is currently looking at
	private int frameCount = 0;                 // Frame counter we have gone through
	private int warmupCount = 20;               // Count down between player found and start firing
	private int sightStoppedCount = 100;        // Count to allow turret to sight the target again to fire
	private float chargeScaleLerp = 0.0f;
	
	private bool shotSwitch = false;			// true=shot from 1st gun, false=shot from 2nd gun
	
	
	// Use this for initialization
	void Start () {
	
		// The muzzle objects stay hidden until a shot flashes them.
		gunPoint1.gameObject.SetActiveRecursively(false);
		gunPoint2.gameObject.SetActiveRecursively(false);
		
		turretLife = GetComponent<TurretLifeScript>();
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(turretLife.isDead) return;
		
		
		if(!isEnabled) {      // Deactivate
			activeColor.renderer.material.color = Color.red;
			return;
		}
		
		if(turretLife.isEMPhit) {
			activeColor.renderer.material.color = Color.red;
			return;
		}
		
		GameObject closestPlayer = FindClosestPlayer();      // find target player
		// The target is picked again every frame, so the turret switches to whichever player is
		// closest.
		targetPlayer = closestPlayer != null ? closestPlayer.transform : null;
		
		if(targetPlayer == null) {
			activeColor.renderer.material.color = Color.red;
			return;
		}
		
		var distance = Vector3.Distance(turretHead.position, targetPlayer.position);      // Distance to player
		
		
		
		if(distance <= attackDistance && isTargetOnSight(targetPlayer)) {
			
			activeColor.renderer.material.color = Color.green;
			
			// Warmup counts frames, so the on-sound plays on the second in-range frame and firing
			// starts on the 21st. Leaving range or sight resets it to 20.
			if(warmupCount > 0) {
				warmupCount--;
				if(warmupCount == 18) {
					playTurretOnSound();
				}
				return;
			}
			else {
				GameDataScript.DisableHidingShadows();
			}
			
			// Aim turret
			
			var lookTarget = new Vector3(targetPlayer.position.x, targetPlayer.position.y + 0.8f, targetPlayer.position.z);   // point where to look at
			
			// The aim point starts at the world origin and closes a share of the gap each frame.
			// At 60 fps with speed 4, that share is about 6.7%.
			targetLerpValue = Vector3.Lerp(targetLerpValue, lookTarget, Time.deltaTime * turretPanSpeed);      // smoothly look at target
			
			turretHead.LookAt(targetLerpValue);
			
			// Shots are counted in frames, so the fire rate follows the frame rate. With 15, a
			// shot fires every 16th frame.
			if(frameCount < shotInterval) {
				frameCount++;
			}
			else {
				// shotSwitch starts false, so the first shot comes from the second barrel.
				if(shotSwitch) {
					fireRandomShot(gunPoint1, -0.024f, 0.024f);
					shotSwitch = false;
				}
				else {
					fireRandomShot(gunPoint2, -0.024f, 0.024f);
					shotSwitch = true;
				}
				
				frameCount = 0;
			}
		}
		else {
			
			warmupCount = 20;
			
			activeColor.renderer.material.color = Color.red;
		}
		
		
		
		
	}
	
	
	
	GameObject FindClosestPlayer() {
        // Find player objects
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Player");
		
        // Loop through them 
        GameObject closestObject = null;
        // Squared distances keep the same ordering without square roots.
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gameObjects)
        {
        	Vector3 diff = go.transform.position - position;
        	float curDistance = diff.sqrMagnitude;
        	
			// Every Player-tagged object must carry a LifeScript.
			var targetLife = go.GetComponent<LifeScript>();
        	if (curDistance < distance && !targetLife.isDead)
        	{
        		closestObject = go;
        		distance = curDistance;
        	}
        }
		return closestObject;
    }
	
	
  	IEnumerator ShowMuzzle1Flash(float distance)
	{
   		gunPoint1.gameObject.SetActiveRecursively(true);
		// The trail is stretched along z to match the hit distance, so 11 gives 10.
		fireTrail1.localScale = new Vector3(0.2f, 0.2f, distance / 1.1f);
   		yield return new WaitForSeconds(0.05f);
   		gunPoint1.gameObject.SetActiveRecursively(false);
		fireTrail1.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}
	
	IEnumerator ShowMuzzle2Flash(float distance)
	{
   		gunPoint2.gameObject.SetActiveRecursively(true);
		fireTrail2.localScale = new Vector3(0.2f, 0.2f, distance / 1.1f);
   		yield return new WaitForSeconds(0.05f);
   		gunPoint2.gameObject.SetActiveRecursively(false);
		fireTrail2.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}
	
	// Check if target in Line Of Sight
	bool isTargetOnSight(Transform target) {
		
		// This also turns headLookPoint toward the target on every check.
		headLookPoint.LookAt(new Vector3(target.transform.position.x, target.transform.position.y + 1.0f, target.transform.position.z));     // raise target point by 1.0 on y
		
		var ray = new Ray(headLookPoint.position, headLookPoint.forward);
		RaycastHit hit;
		// A miss within 40 leaves the counter unchanged. The counter starts at 100, so the turret
		// sees nothing until a ray first hits a Player root. After that it takes 60 blocked checks
		// in a row to lose sight.
		if(Physics.Raycast(ray, out hit, 40)) {     // Distance to player
			var objectTag = hit.transform.root.gameObject.tag;
			
			if(objectTag.Equals("Player")) {
				sightStoppedCount = 0;
			}
			else {       // If target is out of sight, turret stops firing after some time
				sightStoppedCount++;
			}
			
		}
		
		if(sightStoppedCount >= 60) {
			return false;
		}
		
		return true;
	}
	
	
	void fireRandomShot(Transform origin, float min, float max) {
		var dir = origin.forward;
		// Each axis of the unit forward vector gets up to 0.024 of random spread.
		dir.x += Random.Range(min, max);       // Randomize shot direction
		dir.y += Random.Range(min, max);
		dir.z += Random.Range(min, max);
		
		Ray ray = new Ray(origin.position, dir);
		
		RaycastHit hit = new RaycastHit();
		
		
		// Flash, sound tag and sound happen only when the ray hits something within 1000.
		if(Physics.Raycast(ray, out hit, 1000)) {
			
			// The tag comes from the hit collider's own object, while characters receive BulletHit
			// on their root.
			var objectTag = hit.transform.gameObject.tag;       // get only the parent tag
			if(objectTag.Equals("Player") || objectTag.Equals("PlayerHead") || objectTag.Equals("Head") || objectTag.Equals("Body")) {
				// Without DontRequireReceiver, the root must have a BulletHit receiver or Unity
				// logs an error.
				hit.transform.root.gameObject.SendMessage("BulletHit", bulletDamage);
				Instantiate(bloodEffect, hit.point, Quaternion.identity);
			}
			else if(objectTag.Equals("MetalBody")) {
				hit.transform.root.gameObject.SendMessage("BulletHit", bulletDamage, SendMessageOptions.DontRequireReceiver);
				Instantiate(metalHitEffect, hit.point, Quaternion.identity);
			}
			else if(objectTag.Equals("EnergyShield")) {
				Instantiate(metalHitEffect, hit.point, Quaternion.identity);
			}
			else if(objectTag.Equals("DObjects")) {
				hit.transform.gameObject.SendMessage("ObjectBreakHit", bulletDamage, SendMessageOptions.DontRequireReceiver);
				Instantiate(hitObjectEffect, hit.point, Quaternion.identity);
			}
			else {
				hit.transform.gameObject.SendMessage("BulletHit", bulletDamage, SendMessageOptions.DontRequireReceiver);
				Instantiate(hitObjectEffect, hit.point, Quaternion.identity);
			}
			
			// show flash
			
			
			
			if(origin.name.Equals("BarrelPoint1")) {
				StartCoroutine(ShowMuzzle1Flash(hit.distance));
			}
			else if(origin.name.Equals("BarrelPoint2")) {
				StartCoroutine(ShowMuzzle2Flash(hit.distance));
			}
			
			
			placetagHGun(hit.point);
			
			playFireSound();
		}
	}
	
	
	void playFireSound() {
		if(audio != null && GameDataScript.isSoundOn) {
			audio.PlayOneShot(fireMgunSound);
		}
	}
	
	void playTurretOnSound() {
		if(audio != null && GameDataScript.isSoundOn) {
			audio.PlayOneShot(turretOnSound);
		}
	}
	
	
		
	public void placetagHGun(Vector3 position) {
		Instantiate(soundTagHGun, position, Quaternion.identity);
	}
	
	
}
