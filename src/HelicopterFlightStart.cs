/*
 * Sets take-off when the named object enters, and deactivates every object entering this trigger,
 * matching or not.
 */
using UnityEngine;

public class HelicopterFlightStart : MonoBehaviour {

	public HelicopterMain mainScript;

	void Start () {
	}

	void Update () {
	}

	
	void OnTriggerEnter(Collider collision) {
		
		if(collision.name.Equals(mainScript.goNameToExtract)){
			mainScript.isTakeOff=true;
		}
		collision.gameObject.SetActive(false);
	}
}
