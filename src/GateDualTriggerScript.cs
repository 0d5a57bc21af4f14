/*
 * Opens a dual gate when a collider enters this trigger and closes it on exit, playing the gate's
 * animation and its sound at a raised pitch.
 */
using UnityEngine;

public class GateDualTriggerScript : MonoBehaviour
{
	public GameObject gateDualObject;
	private bool isTriggered;
	
	public bool isHighSecurity = true;

	public GateDualTriggerScript ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter (Collider collision)
	{
		// In high-security mode only objects whose names contain AI_Enemy or AI_Gate move the
		// gate; otherwise any collider does.
		if (collision.gameObject.name.Contains ("AI_Enemy")&& isHighSecurity) {
			OpenDoor ();
		} else if (collision.gameObject.name.Contains ("AI_Gate")&& isHighSecurity) {
			OpenDoor ();
		} else if (isHighSecurity == false) {
			OpenDoor ();
		}
	}
	
	void OnTriggerExit (Collider collision)
	{
		if (collision.gameObject.name.Contains ("AI_Enemy")&& isHighSecurity) {
			CloseDoor ();
		} else if (collision.gameObject.name.Contains ("AI_Gate")&& isHighSecurity) {
			CloseDoor ();
		}else if (isHighSecurity == false) {
			CloseDoor ();
		}
	}
	
	void OpenDoor ()
	{
		// isTriggered keeps open and close alternating, so a second entry while the gate is open
		// does nothing. With two objects inside, the first one to leave closes the gate.
		if (isTriggered == false) {
			gateDualObject.animation.Play ("AnimGateDualOpen");
			gateDualObject.audio.pitch = 1.6f;
			gateDualObject.audio.Play ();
			isTriggered = true;
		}
	}
	
	void CloseDoor ()
	{
		if (isTriggered == true) {
			gateDualObject.animation.Play ("AnimGateDualClose");
			gateDualObject.audio.pitch = 1.6f;
			gateDualObject.audio.Play ();
			isTriggered = false;
		}
	}
}
