/*
 * Keeps a turret's life total, lowering it on bullet, melee and EMP hit messages, and destroys the
 * turret head with an explosion once life reaches zero. EMPHit also raises isEMPhit, which
 * FixedUpdate clears after a 260-tick countdown.
 */
using UnityEngine;

public class TurretLifeScript : MonoBehaviour {

	public bool isDead;
	public GameObject turretHead;
	public GameObject explosionEffectPrefab;

	public AudioClip explosionSound;
	
	public float life = 5000f;
	public float armor = 50f;
	
	[HideInInspector] public bool isEMPhit;
	
	private int empHitCount = 260;
	
	void Start () {
		// Armor is simply added to life, so the defaults give 5050.
		life += armor;
	}
	

	void FixedUpdate () {
		if(isEMPhit) {
			// At a 0.02 s step, 260 ticks is about 5.2 s.
			if(empHitCount <= 0) {
				isEMPhit = false;
				empHitCount = 260;
			}
			else {
				empHitCount--;
			}
		}
	}
	
	/// <summary>
	/// The hit handlers share one rule: they ignore hits once dead or when damage is at or below
	/// zero. Otherwise they subtract the damage and die when life is at or below zero.
	/// </summary>
	public void BulletHit(float damage) {
		
		if(isDead) {
			return;
		}
		
		if(damage <= 0f)  {
			return;
		}
		
		life -= damage;
		
		if(life <= 0f) {
			PlayDead(1f);
		}
		else {
		}
		
	}
	
	public void BulletHitStrong(float damage) {
		
		if(isDead) {
			return;
		}
		
		if(damage <= 0f)  {
			return;
		}
		
		life -= damage;
		
		if(life <= 0f) {
			PlayDead(1f);
		}
		else {
		}
		
	}
	
	
	public void MeleeHit(float damage) {
		
		if(isDead) {
			return;
		}
		
		if(damage <= 0f)  {
			return;
		}
		
		life -= damage;
		
		if(life <= 0f) {
			PlayDead(1f);
		}
		else {
		}
		
	}
	
	public void MeleeHitStrong(float damage) {
		
		if(isDead) {
			return;
		}
		
		if(damage <= 0f)  {
			return;
		}
		
		life -= damage;
		
		if(life <= 0f) {
			PlayDead(1f);
		}
		else {
		}
		
	}
	
	public void EMPHit(float damage) {
		
		// The EMP flag and countdown are reset before the dead and damage checks, so even a
		// zero-damage EMP on a dead turret sets them.
		isEMPhit = true;
		empHitCount = 260;
		
		if(isDead) {
			return;
		}
		
		if(damage <= 0f)  {
			return;
		}
		
		life -= damage;
		
		if(life <= 0f) {
			PlayDead(0.2f);
		}
		else {
		}
		
	}
	
	private void PlayDead(float speed) {
		
		// isDead is set first so that later hits return early, and disabling the collider stops
		// further hits from registering on it.
		isDead = true;
		collider.enabled = false;
		Instantiate(explosionEffectPrefab, turretHead.transform.position, Quaternion.identity);
		turretHead.SetActive(false);
		
		if(audio != null) {
			if(GameDataScript.isSoundOn) {
				audio.PlayOneShot(explosionSound);
			}
		}
		
		Destroy(turretHead);
		
	}
	

}
