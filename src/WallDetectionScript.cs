/*
 * Declares a MonoBehaviour with a public detectWall method; all three method bodies are empty.
 */
using UnityEngine;

public class WallDetectionScript : MonoBehaviour {
	
	void Start () {

	}
	

	void Update () {
	}

	
	public void detectWall() {

		
	}
}
