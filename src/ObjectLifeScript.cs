/*
 * Tracks a destructible object's life and removes it when life runs out. Bullet hits cost one
 * point each. Break and melee hits subtract their positive damage. An EMP hit subtracts a flat 5
 * and, if the object survives, starts a float. PlayDead hides renderers, disables colliders and
 * any nav mesh obstacle, and plays its sound; Update then destroys the object after a frame
 * countdown. During a float, FixedUpdate turns off gravity and pushes the rigidbody up for 260
 * physics steps.
 */
using UnityEngine;

public class ObjectLifeScript : MonoBehaviour {

	public	float life 			= 100;
	public  bool  isDead 		= false;
	
	/// <summary>
	/// Counted down in Update frames, so the delay between death and destruction depends on frame
	/// rate.
	/// </summary>
	private int 	destroyDelayCount	= 60;
	
	public  ParticleSystem destroyEffectPrefab;
	
	public  bool 	removeRigidBody;
	
	private NavMeshObstacle navMeshObst;
	
	[HideInInspector]
	public bool   isEMPhit;
	
	private readonly int EMPhitDuration 	= 260;
	private int EMPhitDurationCount		= 260;
	
	// Use this for initialization
	void Start () {
		navMeshObst = gameObject.GetComponent<NavMeshObstacle> ();
		if (removeRigidBody) {
			Destroy (rigidbody);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isDead){
			if(destroyDelayCount <= 0){
				Destroy(gameObject);
			}else{
				destroyDelayCount--;
			}
		}
	}
	
	void FixedUpdate () {
	    if (isEMPhit)	
	    {
	        if (EMPhitDurationCount <= 0)
            {
                EMPhitDurationCount = EMPhitDuration;
		    	if (rigidbody != null) {
	                rigidbody.useGravity = true;
	            }
                isEMPhit = false;
            }
            else
            {
				if (rigidbody != null) {
		            rigidbody.useGravity = false;
		            // A force of 0.1 upward, applied on each physics step while gravity is off.
		            rigidbody.AddForce(Vector3.up/10);
				}
                EMPhitDurationCount--;
            }

	    }
	}
	
	public void BulletHit(float damage) {
		if(isDead){
			return;
		}
		
		// The damage value is ignored here, so 100 life takes exactly 100 bullet hits.
		life--;
		
		if(life <= 0){
			PlayDead();
		}
	}
	
	public void ObjectBreakHit(float damage) {
		if(isDead){
			return;
		}
		
		if(damage <= 0){
			return;
		}
		
		life	-= damage;
		
		if(life <= 0){
			PlayDead();
		}
	}
	
	public void MeleeHit(float damage) {
		if(isDead){
			return;
		}
		
		if(damage <= 0){
			return;
		}
		
		life	-= damage;
		
		if(life <= 0){
			PlayDead();
		}
	}
	
	public void MeleeHitStrong(float damage) {
		if(isDead){
			return;
		}
		
		if(damage <= 0){
			return;
		}
		
		life	-= damage;
		
		if(life <= 0){
			PlayDead();
		}
	}
	
	public void EMPHit(float damage) {
		if(isDead){
			return;
		}
		
		if(damage <= 0){
			return;
		}
		
		life	-= 5;
		
		if(life <= 0){
			PlayDead();
		}
		else
		{
			EMPhitDurationCount = EMPhitDuration;
            isEMPhit            = true;
		}
	}
	
	void PlayDead(){
		isDead  = true;
	
		
		if(destroyEffectPrefab != null){
			Instantiate(destroyEffectPrefab,gameObject.transform.position,Quaternion.identity);
		}
		
		if(audio != null && GameDataScript.isSoundOn && !audio.isPlaying){
			audio.Play();
		}
		
		if(renderer != null){
			renderer.enabled  = false;
		}
		
		

		
		Collider[] collArr = gameObject.GetComponents<Collider>();
		foreach(Collider c in collArr){
			c.enabled = false;
		}
		
		
		Renderer[] rendArr = gameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rendArr){
			r.enabled = false;
		}
		
		if (navMeshObst != null) {
			navMeshObst.enabled = false;
		}
	}
}
