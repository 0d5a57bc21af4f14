/*
 * Caps the frame rate at 30 and sets the HUD height from the screen's height-to-width ratio. In
 * MainScene this is done after a 1 s delay. At 4:3 (1024×768) the ratio is 0.75, which gives (0.75
 * − 0.562645) × 4.8 ≈ 0.90; at 1920×1080 it gives about 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class HudScript : MonoBehaviour {

	void Awake(){
		Application.targetFrameRate = 30;
	}

	void Start() {
		if(Application.loadedLevelName.Equals("MainScene")){
			StartCoroutine(moveWithDelay(1));
		}else{

			float ratioScreen=(float)Screen.height/(float)Screen.width ;
			float hudTopPosition= (ratioScreen-0.562645f)*4.8f;
			
			this.transform.localPosition = new Vector3(transform.localPosition.x, 
			                                           hudTopPosition, 
			                                           transform.localPosition.z);
		}
	}	
	
	void Update () {
	}

	IEnumerator moveWithDelay(float delay) {

		yield return new WaitForSeconds(delay);
		
		float ratioScreen=(float)Screen.height/(float)Screen.width ;
		float hudTopPosition= (ratioScreen-0.562645f)*4.8f;

		this.transform.localPosition = new Vector3(transform.localPosition.x, 
		                                           hudTopPosition, 
		                                           transform.localPosition.z);
	} 


}
