/*
 * Starts the helicopter engine when the object named in goNameToExtract enters this trigger.
 */
using UnityEngine;

public class HelicopterEngineStart : MonoBehaviour {

	public HelicopterMain mainScript;

	void Start () {
	}

	void Update () {
	}


	void OnTriggerEnter(Collider collision) {
		
		if(collision.name.Equals(mainScript.goNameToExtract)){
			mainScript.isStartEngine=true;
		}
	}
}
