/*
 * Turns the object named "MainPlayer" about the vertical axis while zone 0 of this object's
 * TouchController is pressed; each unit of horizontal drag lowers the yaw, which starts at 180, by
 * 60 degrees.
 */
using UnityEngine;

public class CFRotateCharScript : MonoBehaviour {
	
	public const int ROTATE = 0;
	
	private GameObject player;
	private TouchController ctrlFreak;
	
	private float rotationAngle=180;
	
	
	void Awake() {
		ctrlFreak = GetComponent<TouchController>();
		player = GameObject.Find ("MainPlayer");
		
	}
	void Update () {
		
		TouchZone zone = ctrlFreak.GetZone(ROTATE);
		
		if(zone.UniPressed()) {
			
			Vector2 dragDelta = zone.GetUniDragDelta();
			
			rotationAngle -= dragDelta.x * 60f;
			
			player.transform.localRotation = Quaternion.Euler(0, rotationAngle, 0);
		}
		
	}
	
	
}
