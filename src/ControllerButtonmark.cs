using UnityEngine;


public class ControllerButtonmark : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The marker shows only when hardware keys are enabled at scene start.
		if(KeyControls.isHardwareKeysEnabled) {
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
