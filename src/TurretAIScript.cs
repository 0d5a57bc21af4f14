/*
 * Drives a turret that, while enabled and within attackDistance of its target, swings its head
 * smoothly toward the target and fires a jittered raycast every few frames. A hit is routed by the
 * collider's tag to a BulletHit or BulletHitStrong message on the hit object's root, together with
 * a matching particle effect. A short coroutine then flashes the gun point with a trail stretched
 * to the hit distance. activeColor turns green while attacking and red otherwise.
 */
using UnityEngine;
using System.Collections;

public class TurretAIScript : MonoBehaviour {

	public Transform turretHead;
	public Transform targetPlayer;
	public Transform gunPoint;
	public Transform fireTrail;
	public GameObject activeColor;
	

	public bool isEnabled;
	
	public float bulletDamage = 10f;
	public float attackDistance = 10f;
	public float turretPanSpeed = 4f;
	private Vector3 targetLerpValue = Vector3.zero;
	public int shotInterval = 15;
	private int frameCount;

	public ParticleSystem hitObjectEffect;
	public ParticleSystem bloodEffect;
	public ParticleSystem metalHitEffect;


	void Start () {
		// The gun point acts as the muzzle flash and stays hidden except during ShowMuzzleFlash.
		gunPoint.gameObject.SetActiveRecursively(false);
	}
	

	void Update () {
	

		if(!isEnabled) {
			activeColor.renderer.material.color = Color.red;
			return;
		}


		
		float distance = Vector3.Distance(turretHead.position, targetPlayer.position);
		
		if(distance <= attackDistance) {
			activeColor.renderer.material.color = Color.green;
			
			// Chases the target point instead of snapping to it, so the head lags behind. Because
			// it starts at the world origin, the first aim sweeps in from there.
			targetLerpValue = Vector3.Lerp(targetLerpValue, targetPlayer.position, Time.deltaTime * turretPanSpeed);
			turretHead.LookAt(targetLerpValue);
			
			// The shot fires when frameCount reaches shotInterval, and then the count resets. This
			// gives one shot per shotInterval+1 frames (16 by default), so the fire rate follows
			// the frame rate.
			if(frameCount < shotInterval) {
				frameCount++;
			}
			else {
				fireRandomShot(gunPoint, -0.02f, 0.02f);
				frameCount = 0;
			}
		}
		else {
			activeColor.renderer.material.color = Color.red;
		}
	

		
		
	}
	
	private void Shoot() {

	}
	
	private IEnumerator ShowMuzzleFlash(float distance) {
		gunPoint.gameObject.SetActiveRecursively(true);
		// Stretches the trail along z to distance/1.5, so a hit 15 units away gives a z scale of
		// 10.
		fireTrail.localScale = new Vector3(0.1f, 0.1f, distance/1.5f);
		yield return new WaitForSeconds(0.05f);
		gunPoint.gameObject.SetActiveRecursively(false);
		fireTrail.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}

	private void fireRandomShot(Transform origin, float min, float max) {
		Vector3 rayOrigin = origin.forward;
		// The jitter is added to the forward direction vector; rayOrigin holds a direction, not a
		// point.
		rayOrigin.x += Random.Range(min, max);
		rayOrigin.y += Random.Range(min, max); 
		rayOrigin.z += Random.Range(min, max); 

		Ray detectionRay = new Ray( origin.position, rayOrigin);
		RaycastHit hit;
		
		if(Physics.Raycast(detectionRay, out hit, 1000f)) { 
			Debug.DrawLine(origin.position, hit.point, Color.green, 200.0f);

			string hitName = hit.transform.gameObject.tag;
			
			if(hitName.Equals( "Body" ) || hitName.Equals( "Player" )) {
				// The message goes to the root, so a hit on a child collider reaches the whole
				// object. Head and MetalBody differ only in calling BulletHitStrong and in their
				// effect, while the damage value stays the same.
				hit.transform.root.SendMessage( "BulletHit",  bulletDamage);
				Instantiate(bloodEffect, hit.point, Quaternion.identity);
			}
			else if(hitName.Equals( "Head" )) {
				hit.transform.root.SendMessage( "BulletHitStrong",  bulletDamage);
				Instantiate(bloodEffect, hit.point, Quaternion.identity);
			}
			else if(hitName.Equals( "MetalBody" )) {
				hit.transform.root.SendMessage( "BulletHitStrong",  bulletDamage);
				Instantiate(metalHitEffect, hit.point, Quaternion.identity);
			}
			else {
				Instantiate(hitObjectEffect, hit.point, Quaternion.identity);
			}
			
			
			// The flash plays only when the ray hits something.
			StartCoroutine(ShowMuzzleFlash(hit.distance));
			
		}
	}

}
