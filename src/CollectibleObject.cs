/*
 * Shows a pickup labelled with objectName that the player collects by touching it: on a Player
 * trigger it plays its sound and switches itself off 0.4 s later. A timed variant reads
 * MissionMonitor's elapsed time each frame, staying uncollectable as a transmission until
 * timeActivatedSec, then green and collectable, and after timeDeactivatedSec uncollectable again
 * with isProcurementFail set.
 */
using UnityEngine;
using System.Collections;

public class CollectibleObject : MonoBehaviour {
	
	public tk2dTextMesh objectText; 
	public string objectName = "DOCUMENT"; 
	
	public bool isTimed; 
	public float timeDeactivatedSec = 10f; 
	public float timeActivatedSec; 
	private MissionMonitor missionMonitor; 
	
	public bool isProcurementFail; 
	
	
	void Awake ()
	{
		objectText.text = objectName;
	}
	
	
	void Start ()
	{
		if(isTimed) {
			missionMonitor = GameObject.Find("MissionMonitor").gameObject.GetComponent<MissionMonitor>();
			gameObject.SetActive(true);
			setObjectText("Transmission");
			collider.enabled = false;
			isProcurementFail = false;
		}
	}
	
	void LateUpdate () {
		if(isTimed) {
			float elapsedTimeSec = missionMonitor.elapsedTime;
			// Tested first, so once elapsed time passes timeDeactivatedSec the window stays closed
			// even though the activation condition also holds.
			if(elapsedTimeSec >= timeDeactivatedSec) {
				setObjectText("Transmission\nDone");
				objectText.color = Color.white;
				collider.enabled = false;
				isProcurementFail = true;
			} else if(elapsedTimeSec >= timeActivatedSec) {
				setObjectText(objectName);
				objectText.color = Color.green;
				collider.enabled = true;
			}
		}
	}
	
	void  OnTriggerEnter ( Collider collision  ){
		if(collision.gameObject.tag.Equals("Player")) {
			audio.Play();
			// The delay gives the clip time to play before the object is switched off.
			StartCoroutine(DisableObject (0.4f));
		}
	}
	
	IEnumerator DisableObject (float delay) {
		yield return new WaitForSeconds (delay);   
		gameObject.SetActive(false);
	}
	
	public void setObjectText ( string text  ){
		objectText.text = text;
	}
}
