/*
 * Plays the player's sounds through one AudioSource. For gunfire and footsteps it also leaves
 * sound tags at the player's position through SoundSensingFlagsScript. PlayGunFire picks clips by
 * gun and bullet number, and for some shots it stacks several one-shots. Other gun paths tag noise
 * even when sound is off. The other methods set a volume and either fire a one-shot, or load a
 * clip and play it delayed, skipping while the source is busy. Footsteps use the soft clip where
 * the terrain lookup returns 1 or less.
 */
using UnityEngine;
using System.Collections;

public class PlayerSFXScript : MonoBehaviour {
	public 		AudioClip dryGun;
	
	public 		AudioClip handGun1;
	public 		AudioClip handGun2;
	public 		AudioClip shotGun3;
	public 		AudioClip ak47Gun;
	public		AudioClip gun1Silent;
	public		AudioClip energyGun;
	public		AudioClip empSound;
	
	public		AudioClip footStep3;
	public		AudioClip footStep2;
	public		AudioClip footStep1;
	public 		AudioClip softStep1;
	
	public		AudioClip meleeHit1;
	public		AudioClip swishSound;
	
	public		AudioClip gearChange;
	public		AudioClip exclamation1;
	public 		AudioClip skyEyeBeep;
	
	private		SoundSensingFlagsScript	soundSenseTag;
	
	private 	PlayerBatteryGuageScript battery;

	private		TerrainTools		terrainTool;
	
	private 	int					stepCount = 9;
	
	// Use this for initialization
	void Start () {
		soundSenseTag		= gameObject.GetComponent<SoundSensingFlagsScript>();
		
		
		GameObject terrainObj	= GameObject.Find("Terrain");
		if(terrainObj != null ){
			terrainTool			= terrainObj.GetComponent<TerrainTools>();
		}
	}
	
	void FixedUpdate () {


	}
	
	public void PlayGunFire(int gunNumber, int bulletNumber, bool enableBullet){
		if(GameDataScript.isSoundOn){
			// Footstep, gear and swish calls leave the volume lowered, so it is raised again
			// before each shot.
			audio.volume	= 1;
			audio.pitch		= 1;
		}
		
		
		if(gunNumber == 1){
			// Bullets 1 and 2 with enableBullet play the silenced clip and place no sound tag;
			// every other gun 1 shot tags.
			if(bulletNumber == 1 && enableBullet){
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(gun1Silent);
				}
			}else if(bulletNumber == 2 && enableBullet){
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(gun1Silent);
				}
			}else if(bulletNumber == 3 && enableBullet){
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(handGun1);
					audio.PlayOneShot(energyGun);
				}
				soundSenseTag.placetagHGun1(transform.position);
			}else{
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(handGun1);
				}
				soundSenseTag.placetagHGun1(transform.position);
			}			
		}
		
		
		
		
		if(gunNumber == 2){

			if(bulletNumber == 1 && enableBullet){
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(handGun2);
					// Three overlapping one-shots of the same clip make this shot louder than a
					// single play.
					audio.PlayOneShot(handGun2);
					audio.PlayOneShot(handGun2);
				}
			}else if(bulletNumber == 3 && enableBullet){
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(energyGun);
					audio.PlayOneShot(handGun2);
				}
				
			}else{
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(handGun2);
				}
			}
			soundSenseTag.placetagHGun2(transform.position);
		}
		
		
		
		
		if(gunNumber == 3){

			if(bulletNumber == 1 && enableBullet){
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(shotGun3);
					audio.PlayOneShot(shotGun3);
				}
			}else if(bulletNumber == 3 && enableBullet){
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(energyGun);
					audio.PlayOneShot(shotGun3);
					audio.PlayOneShot(shotGun3);
				}
				
			}else{
				if(GameDataScript.isSoundOn){
					audio.PlayOneShot(shotGun3);
				}
			}
			soundSenseTag.placetagShotGun(transform.position);
		}
		
		if(gunNumber == 4){
			if(GameDataScript.isSoundOn){
				audio.PlayOneShot(ak47Gun);
			}
			// Gun 4 reuses the shotgun sound tag.
			soundSenseTag.placetagShotGun(transform.position);
		}
	}
	
	public void PlayDryGun(){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		audio.volume	= 1;
		audio.PlayOneShot(dryGun);
	}
	
	public void PlayEmpEffect(){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		audio.volume	= 1;
		audio.PlayOneShot(empSound);
	}
	
	public void PlayGearChange(){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		audio.volume	= 0.8f;
		audio.PlayOneShot(gearChange);
	}
	
	public void PlaySwishEffect(){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		audio.volume	= 0.8f;
		audio.PlayOneShot(swishSound);
	}
	
	public void PlaySkyEyeEffect(){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		audio.volume	= 1.0f;
		audio.PlayOneShot(skyEyeBeep);
	}
	
	public void PlayFootStep(float delay){
		// A new step is skipped while the source is still playing its loaded clip.
		if(audio.isPlaying){
			return;
		}
		
		// With sound off, stepCount lets one call in ten through. It counts 9 down to 0 over nine
		// returning calls, and the tenth call resets it and continues.
		if(!GameDataScript.isSoundOn){
			if(stepCount <= 0){
				stepCount = 9;
			}else{
				stepCount--;
				return;
			}
		}
		
		AudioClip stepClip	= footStep2;
		audio.volume 		= 0.6f;
		
		if(terrainTool != null && terrainTool.GetMainTexture(transform.position) <= 1){
			stepClip	= softStep1;
			audio.volume	= 0.3f;
		}
		
		
		// Delays above 0.2 use volume 0.1 and place no tag. Shorter delays tag the position once
		// the delay has passed, even with sound off.
		if(delay > 0.2f){
			if(GameDataScript.isSoundOn){
				audio.volume	= 0.1f;
				audio.clip = stepClip;
			}
		}else{
			if(GameDataScript.isSoundOn){
				audio.clip = stepClip;
				StartCoroutine(PlaceSoundTagFootstep(delay));
			}else{
				StartCoroutine(PlaceSoundTagFootstep(0));
			}
			
		}
		if(GameDataScript.isSoundOn){
			audio.PlayDelayed(delay);
		}
	}
	
	public void PlayAIFootStep(float delay){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		if(audio.isPlaying){
			return;
		}
		
		AudioClip stepClip	= footStep2;
		
		if(terrainTool != null && terrainTool.GetMainTexture(transform.position) <= 1){
			stepClip	= softStep1;
		}
		
		// AI steps only pick volume from the delay and never place sound tags.
		if(delay > 0.2f){
			audio.volume	= 0.3f;
		}else{
			audio.volume	= 0.6f;
		}
		
		audio.clip = stepClip;
		audio.PlayDelayed(delay);
	}
	
	public void PlayMeleeHit(float delay){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		if(audio.isPlaying){
			return;
		}
		audio.volume	= 1;
		audio.clip = meleeHit1;
		audio.PlayDelayed(delay);
	}
	
	public void PlayExclAlert(){
		if(!GameDataScript.isSoundOn){
			return;
		}
		
		audio.volume	= 1;
		audio.PlayOneShot(exclamation1);
	}
	
	/// <summary>
	/// Waiting first makes the tag appear when the delayed step clip would be heard.
	/// </summary>
	IEnumerator PlaceSoundTagFootstep(float delay){
		yield return new WaitForSeconds (delay);
		soundSenseTag.placetagFootstep(transform.position);
	}
}
