/*
 * Each physics step, aims lookPoint at the main player and casts a 40-unit ray from it. When the
 * first thing hit is not under the root object named MainPlayer, the shared control script's
 * camCloseDist is set to -4.
 */
using UnityEngine;
using System;

public class ThirdPersonCamera : MonoBehaviour {

	public Transform lookPoint;
	public float smooth = 4f;
	public bool showDebugTargetTrail = true;
	private LineRenderer targetTrail;
	private RpgCharacterControlScript controlScript;

	void Start () {
		// With the debug trail on, a LineRenderer is added to lookPoint and collapsed to a single
		// point until isTargetOnSight draws the sight line.
		if(showDebugTargetTrail) {
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer>();
			targetTrail.SetPosition(0, lookPoint.position);
			targetTrail.SetPosition(1, lookPoint.position);
			targetTrail.SetWidth(0.01F, 0.01F);
		}
		controlScript = GameObject.Find("_GAME_STATE").GetComponent<RpgCharacterControlScript>();

	}

	void FixedUpdate () {
		lookPoint.LookAt(GameDataScript.mainPlayer.transform);
	
		if(!isTargetOnSight(GameDataScript.mainPlayer.transform)) {
			controlScript.camCloseDist = -4f;
		}
		else {


		}
		

	}

	private bool isTargetOnSight(Transform target) {
		lookPoint.LookAt(new Vector3(target.transform.position.x, target.transform.position.y+1.0f, target.transform.position.z));

		if(showDebugTargetTrail) {
			targetTrail.SetPosition(0, lookPoint.transform.position);
			targetTrail.SetPosition(1, new Vector3(target.transform.position.x, target.transform.position.y+1.0f, target.transform.position.z));
		}
		
		Ray detectionRay = new Ray( lookPoint.position, lookPoint.forward);
		RaycastHit hit;
		if(Physics.Raycast(detectionRay, out hit, 40f)) {
			// The root's name is checked, so a hit on any child collider of the player still
			// counts as in sight.
			string hitName = hit.transform.root.gameObject.name;

			if(hitName.Equals( "MainPlayer" )) {
				return true;
			}
		}

		return false;
	}
}
