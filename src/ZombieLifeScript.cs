/*
 * Tracks the health of a Unity enemy object and drives its hurt, death and removal. Each public
 * hit method ignores calls once dead or with non-positive damage, subtracts the damage from life,
 * and either plays a hurt clip or calls PlayDead. PlayDead sets isDead and disables both
 * colliders. Update then counts destroyCount down once per frame: it spawns a blood puddle at 100,
 * sinks the body from 60 down, and destroys the object at 0.
 */
using UnityEngine;

public class ZombieLifeScript : MonoBehaviour {
	
	public  bool isDead;
	public float life = 100f;
	public float armor = 10f ;
	 public Collider  headCollider;
	public GameObject  bloodPuddlePrefab;
	
	private float moveDownPosition;
	/// <summary>
	/// Counted in frames, not seconds, so the death sequence runs faster at higher frame rates.
	/// </summary>
	private int destroyCount = 160;
	
	private string ANIM_ATTACKED_G1_L = "damage01";
	private string ANIM_ATTACKED_G1_H = "damage02";
	private string ANIM_ATTACK1 = "attack01";
	private string ANIM_ATTACK2 = "attack02";
	private string ANIM_THROWNDOWN_L = "Down01_F";
	private string ANIM_THROWNDOWN_H = "Down01_F_G";
	private string ANIM_DIE_MAN = "death";
	
	
	void Start () {
	
	// Armor is added twice, so the defaults give 100 + 10 + 10 = 120.
	life = life + armor + armor;
	
	}
	
	
	
	void Update () {

	if(isDead ){
	
		if(destroyCount <= 60){
		
		// The offset eases from 0 toward -0.1 and is added to y every frame, so the sinking speeds
		// up gradually.
		moveDownPosition = Mathf.Lerp(moveDownPosition, -0.1f, Time.deltaTime /20f);
		transform.position = new Vector3( transform.position.x, transform.position.y + moveDownPosition, transform.position.z);
		
			}
		
		
		if(destroyCount  == 0){
		
		Destroy(this.gameObject  );
		
			} else if( destroyCount == 100){
			
			// Uses the head's x and z, with y just above the body's pivot.
			Vector3 blood = new Vector3( headCollider.transform.position.x ,transform.position.y + 0.01f,headCollider.transform.position.z );
			Instantiate(bloodPuddlePrefab, blood, Quaternion.identity);
			destroyCount -= 1;
			}else {
		
		destroyCount -= 1;
			}
	
		}
	}
	
	
	public void BulletHit(float damage) {
		if(isDead){
			return;
		}
		// This check means negative damage can never raise life.
		if(damage <= 0) {
			return;
		}
		
		life -= damage;

		if(life <= 0){

			PlayDead(1f);
			
		}else {
			
			animation.wrapMode = WrapMode.Once;
			animation[ANIM_ATTACKED_G1_L].speed = 1;
			animation.Play(ANIM_ATTACKED_G1_L);
		}
	}
		
	public void BulletHitStrong(float damage) {
		if(isDead){
			return;
		}
		if(damage <= 0) {
			return;
		}
		
		life -= damage;
		
		if(life <= 0){
			
			PlayDead(1f);
			
		}else {
		
			animation.wrapMode = WrapMode.Once;
			animation[ANIM_ATTACKED_G1_H].speed = 1;
			animation.Play(ANIM_ATTACKED_G1_H);
		}
	}
	
	public void MeleeHit(float damage) {
		if(isDead){
			return;
		}
		if(damage <= 0) {
			return;
		}
		
		life -= damage;
		
		if(life <= 0) {
			PlayDead(1f);
		}else {
			animation.wrapMode = WrapMode.Once;
			// Stopping first restarts the hurt clip even if it is already playing.
			animation.Stop();
			animation[ANIM_ATTACKED_G1_L].speed = 1;
			animation.Play(ANIM_ATTACKED_G1_L);
		}
	}
	
	public void MeleeHitStrong(float damage) {
		if(isDead){
			return;
		}
		if(damage <= 0) {
			return;
		}
		
		life -= damage;
		
		if(life <= 0) {
			PlayDead(1f);
		}else {
			animation.wrapMode = WrapMode.Once;
			animation.Stop();
			animation[ANIM_ATTACKED_G1_H].speed = 1;
			animation.Play(ANIM_ATTACKED_G1_H);
		}
	}
	
	public void EMPHit(float damage) {
		if(isDead){
			return;
		}
		if(damage <= 0) {
			return;
		}
		
		life -= damage;
		
		if(life <= 0) {
			// EMP kills play the death clip at a fifth of normal speed.
			PlayDead(0.2f);
		}else {
			animation.wrapMode = WrapMode.Once;
			animation.Stop();
			animation[ANIM_ATTACKED_G1_H].speed = 0.2f;
			animation.Play(ANIM_ATTACKED_G1_H);
		}
	}
	
	void PlayDead(float speed) {
		
		isDead = true;
		// With colliders off, physics and raycasts no longer reach the body.
		collider.enabled =false;
		headCollider.enabled = false;
		
		animation.wrapMode = WrapMode.Once;
		animation[ANIM_DIE_MAN].speed = speed;
		animation.Play(ANIM_DIE_MAN);
	}
}
