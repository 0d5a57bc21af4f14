/*
 * Marks a waypoint as reached the first time the object named MainPlayer enters its trigger. This
 * adds to a count shared by all waypoints and hides the waypoint.
 */
using UnityEngine;

public class WayPointOScript : MonoBehaviour {

	public GameObject oMark;
	private bool isReached;

	public static int totalWaypointReached = 0;

	void Start () {
	
	}
	

	void Update () {
	
	}

	void OnTriggerEnter(Collider collision ) {
		if( collision.gameObject.name.Equals( "MainPlayer")) {

			// isReached keeps a re-enabled waypoint from counting twice.
			if(!isReached) {
				totalWaypointReached++;
				isReached = true;
				enableWaypoint(false);
				if(GameDataScript.isSoundOn) {
					audio.Play();
				}
			}
		}
	}
	
	public void enableWaypoint(bool set) {
		collider.enabled = set;
		particleSystem.enableEmission = set;
		
		if(set) {
			oMark.SetActive(true);
		}
		else {
			oMark.SetActive(false);
			
		}
	}
}
