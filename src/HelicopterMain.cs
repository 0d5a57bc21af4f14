/*
 * Drives the helicopter from two flags set by trigger scripts: isStartEngine selects the animator
 * trigger and engine sound, and isTakeOff turns off the markers and tweens toward flightPoint.
 */
using UnityEngine;

public class HelicopterMain : MonoBehaviour {
	public string goNameToExtract="AI_Enemy_GermanGeneral";

	public ParticleSystem oMark;
	public ParticleSystem groundMark;
	public bool isStartEngine;
	public bool isTakeOff;
	public Transform flightPoint;

	Animator animator;

	void Start () {
		animator = GetComponent<Animator>();
		animator.SetTrigger("Stop");
		animator.StopPlayback();
		audio.volume=0;
	}
	
	float lerpEngineVolume;
	void Update () {
		if(isStartEngine){
			animator.SetTrigger("Flight");
			if(GameDataScript.isSoundOn){
				if(!audio.isPlaying)audio.Play();
				// The volume rises by 0.005 per frame, reaching 1 after 200 frames; the sound is
				// only touched while GameDataScript.isSoundOn is true.
				if(lerpEngineVolume<1){
					lerpEngineVolume+=0.005f;
				}
				audio.volume=lerpEngineVolume;
			}
		}else{
			animator.SetTrigger("Stop");
			if(GameDataScript.isSoundOn){
				if(audio.isPlaying)audio.Stop();
				lerpEngineVolume=0;
				audio.volume=lerpEngineVolume;
			}
		}

		if(isTakeOff){
			oMark.enableEmission=false;
			groundMark.enableEmission=false;
			iTween.MoveTo(gameObject, iTween.Hash(
				"x",  flightPoint.position.x,
				"y", flightPoint.position.y,
				"z", flightPoint.position.z,
				"easetype", "easeInQuad", 
				"time", 30,
				"islocal", true,
				"ignoretimescale",false));
			
			// Adds 10 degrees on local x over 3 s while the rotation quaternion's x component is
			// below 0.07.
			if(this.transform.rotation.x<0.07f){
				iTween.RotateAdd(gameObject, iTween.Hash(
					"x", 10,
					"easetype", "linear", 
					"time", 3,
					"islocal", true,
					"ignoretimescale",false));
			}
		}
	}
}
