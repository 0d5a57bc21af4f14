using UnityEngine;

/// <summary>
/// The demon's eyes. When the main player comes into its view, in reach and with nothing in
/// between, it counts the sighting once, as the other agents do, until the player is out of view
/// again.
/// </summary>
public class DemonAgentScript : MonoBehaviour {

	public static int playerSeenCount = 0;

	public Transform lookPoint;
	public float visibilityDistance = 15f;
	public float fieldOfView = 85f;

	private bool isPlayerSeen = false;
	private AI_StateMarksScript ai_State;

	void Start () {
		ai_State = GetComponent<AI_StateMarksScript>();
	}

	void FixedUpdate () {
		GameObject player = GameDataScript.mainPlayer;
		if(player == null){
			return;
		}

		if(isOnFieldOfView(player.transform)){
			if(!isPlayerSeen){
				isPlayerSeen = true;
				playerSeenCount++;
				MissionMonitor.playerTotalSeenCount++;
				if(ai_State != null){
					ai_State.showAllertMark(lookPoint);
				}
			}
		}else{
			isPlayerSeen = false;
		}
	}

	bool isOnFieldOfView(Transform target){
		float angle = Vector3.Angle(target.position - transform.position, transform.forward);
		if(angle > fieldOfView || Vector3.Distance(target.position, transform.position) > visibilityDistance){
			return false;
		}

		lookPoint.LookAt(new Vector3(target.position.x, target.position.y + 1f, target.position.z));
		RaycastHit hit;
		return Physics.Raycast(new Ray(lookPoint.position, lookPoint.forward), out hit, visibilityDistance + 1f)
			&& hit.transform.root.gameObject.tag.Equals("Player");
	}
}
