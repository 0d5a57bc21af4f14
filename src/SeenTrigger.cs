using UnityEngine;

public class SeenTrigger : MonoBehaviour {

	public string objectName = "MainPlayer";
	public bool  isTriggered ;
	
	
	
	// Use this for initialization
	void Start () {
		isTriggered = false;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter( Collider collision  ){
		
		// Matches on the exact object name. Once set, isTriggered stays true.
		if ( collision.gameObject.name.Equals( objectName) ) {
			if (!isTriggered)
			{
            	isTriggered = true;
			}
		}
	}
	/// <summary>
	/// Turning the collider off stops new entries but does not clear isTriggered.
	/// </summary>
	public void EnableTrigger(bool set){
		collider.enabled = set;
	}
}
