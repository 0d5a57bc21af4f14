/*
 * Turns the camera's object off and on once at start.
 */
using UnityEngine;

public class HudCameraRedraw : MonoBehaviour {

	void Start () {
		this.camera.gameObject.SetActive(false);
		this.camera.gameObject.SetActive(true);
	}

	void Update () {
	
	}
}
