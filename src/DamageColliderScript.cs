/*
 * While the parent NavMeshAgent moves faster than 0.05, this trigger breaks DObjects with 2000
 * damage and strikes players with BulletHitStrong 200.
 */
using UnityEngine;

public class DamageColliderScript : MonoBehaviour {
	
	private NavMeshAgent agent;
	
	// Use this for initialization
	void Start () {
	
		agent = (NavMeshAgent) GetComponentInParent(typeof(NavMeshAgent));
		
	}
	
	void  OnTriggerEnter(Collider collision) {
		
		var absSpeed = Mathf.Abs(agent.velocity.magnitude);
		
		if(absSpeed > 0.05f) {
			
			if(collision.gameObject.tag.Equals("DObjects")) {
				collision.gameObject.SendMessage("ObjectBreakHit", 2000f);
			}
			
			if(collision.gameObject.tag.Equals("Player")) {
				collision.gameObject.SendMessage("BulletHitStrong", 200f);
			}
			
		}
		
	}
	
	
}
