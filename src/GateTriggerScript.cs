/*
 * Raises a gate when a qualifying collider enters this trigger and lowers it on exit, using the
 * same name filtering as the dual gate but an up and down animation.
 */
using UnityEngine;

public class GateTriggerScript : MonoBehaviour
{
	public GameObject gateObject;
	private bool isTriggered;
	
	public bool isHighSecurity = true;

	public GateTriggerScript ()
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
		// High-security gates respond only to names containing AI_Enemy or AI_Gate; all other
		// gates respond to every collider.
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

		// isTriggered keeps raising and lowering in alternation, so when two colliders overlap,
		// the first exit lowers the gate.
		if (isTriggered == false) {
			gateObject.animation.Play ("AnimGateUp");
			gateObject.audio.Play ();
			isTriggered = true;
		}
	}
	
	void CloseDoor ()
	{
		
		if (isTriggered == true) {
			gateObject.animation.Play ("AnimGateDown");
			gateObject.audio.Play ();
			isTriggered = false;
		}
	}
}
