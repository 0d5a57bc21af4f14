using UnityEngine;

public class LaserPointerScript : MonoBehaviour {
	public Transform aimCircle;
	public LineRenderer laserTrail;	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {		
		DrawLaser();
	}
	
	/// <summary>
	/// Draws a two-point line from this object to the aim circle every frame.
	/// </summary>
	void DrawLaser(){
		laserTrail.SetPosition(0, transform.position);
		laserTrail.SetPosition(1, aimCircle.position);
	}
}
