/*
 * Shifts the player model, and the scene's CirclePlane with it, sideways by the screen's
 * height-to-width ratio, once at start.
 */
using UnityEngine;

public class MovePlayerModelOnScreenSize : MonoBehaviour {

	// Use this for initialization
	void Start () {


		float ratioScreen = (float)Screen.height/(float)Screen.width;

		// Example: height 768 and width 1024 give 0.75, and (0.75 - 0.562645) × 2.5 ≈ 0.468.
		float diff = (ratioScreen - 0.562645f) * 2.5f;

		transform.localPosition = new Vector3 (diff, transform.localPosition.y, transform.localPosition.z);
		
		GameObject circlePlane = GameObject.Find("CirclePlane");

		circlePlane.transform.localPosition = new Vector3 (diff, -0.04f, transform.localPosition.z);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
