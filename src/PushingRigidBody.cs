using UnityEngine;

public class PushingRigidBody : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// This runs on every physics step while the contact lasts, so it logs once per step.
	/// </summary>
	void OnCollisionStay(Collision collision) {
	
	   if(collision.gameObject.tag.Equals("DObjects")){
		   Debug.Log("OnCollisionStay "+collision.collider.name);
		   if(collision.collider.rigidbody!=null){
			
		   }		   
	   }
	}
}
