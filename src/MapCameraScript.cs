using UnityEngine;

/// <summary>
/// Empty camera behaviour; attaching it changes nothing.
/// </summary>
public class MapCameraScript : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }	
}
