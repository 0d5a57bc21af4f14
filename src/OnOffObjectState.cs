/*
 * Blinks controlObject in a FixedUpdate cycle, counted at 50 steps per second. It is off for
 * OffTimeSec and then on for OnTimeSec. With both at 1, it is off for steps 0 to 50 and on for
 * steps 51 to 100. Step 101 resets the count. While isEnabled is false the cycle holds where it
 * is.
 */
using UnityEngine;

public class OnOffObjectState : MonoBehaviour {

	public GameObject controlObject;
	public bool isEnabled = true;
	
	public float OffTimeSec 		= 1;
	public float OnTimeSec 			= 1;
	
	private int offTimeCounter		= 0;
	private int onTimeCounter		= 0;
	
	private int mainCounter			= 0;
	
	// Use this for initialization
	void Start () {
		offTimeCounter	= (int) (OffTimeSec*50);
		onTimeCounter	= (int) (OnTimeSec *50);
		
		mainCounter		= 0;
		
		Debug.Log("offTimeCounter + onTimeCounter " + offTimeCounter + " " + onTimeCounter);
	}
	
	void FixedUpdate (){
		if(!isEnabled){
			return;
		}
		
		if(mainCounter <= offTimeCounter){
			controlObject.SetActive(false);
		}else if(mainCounter > offTimeCounter && mainCounter <= (offTimeCounter + onTimeCounter)){
			controlObject.SetActive(true);
		}else{
			mainCounter = 0;
		}
		
		mainCounter++;
	}
}
