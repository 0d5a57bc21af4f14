/*
 * Runs one AudioSource as the level's background music and fades each new clip in from silence.
 * Start clears the shared pause flag and may select the normal track. setGameMusic and
 * setChaseMusic swap the clip and zero the volume. Each unpaused frame, Update starts or stops
 * playback to match the music setting and eases volumeLerp toward volumeLerpTo. setHeartBeatMusic
 * fades toward 0, then its coroutine restarts a fade-in after one second.
 */
using UnityEngine;
using System.Collections;

public class MusicScript : MonoBehaviour {
	
	public AudioClip heartBeat;
	public AudioClip chaseMusic;
	public AudioClip gameNormal;
	public AudioClip gameMusicIntense;
	public AudioClip gameMusicAssasin;
	public AudioClip gameMusicPuzzle;
	public AudioClip missionComplete;
	public AudioClip MissionFail1;
	
	private bool	isVolumeRaise = false;
	private bool	isSilence	  = false;
	private float	volumeLerp 	  = 1;
	private float	volumeLerpTo  = 1;
	/// <summary>
	/// Share of the remaining gap closed each unpaused frame: a fade from 0 reaches 0.001 after one
	/// frame and about 0.63 after 1000 frames.
	/// </summary>
	private float	volumeLerpTime= 0.001f;
	
	public	bool	playOnStart	  = true;
	
	
	
	void Awake(){
		
	}
	
	// Use this for initialization
	void Start () {
		GameDataScript.isGamePaused = false;
		
		if(playOnStart){
			setGameMusic(gameNormal);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!GameDataScript.isGamePaused){
			
			if(audio.isPlaying){
				if(!GameDataScript.isMusicOn){
					audio.Stop();
				}
			}else{
				if(GameDataScript.isMusicOn){
					audio.Play ();
				}
			}
			
			if(isVolumeRaise || isSilence){
				volumeLerp 	= Mathf.Lerp(volumeLerp,volumeLerpTo,volumeLerpTime);
			}
			
			if(volumeLerp == 1){
				isVolumeRaise = false;
			}
			
			
			audio.volume = volumeLerp;
		}
		
	}
	
	public void setGameMusic(AudioClip musicClip){
		
		// Selecting the clip already loaded returns early, so the track does not drop to silence
		// and fade in again.
		if(audio.clip == musicClip){
			return;
		}
		
		isVolumeRaise 		= true;
		volumeLerp			= 0;
		audio.clip 			= musicClip;
		audio.volume 			= 0;
		
	}	
	
	public void setChaseMusic(){
		
		if(audio.clip == chaseMusic || audio.clip == heartBeat){
				return;
			}		
			
			isVolumeRaise 		= true;
			volumeLerp			= 0;
			
			audio.clip 			= chaseMusic;		
			audio.volume 			= 0;
	
	}
	
	public void setHeartBeatMusic(){
		isSilence				= true;
		volumeLerpTo			= 0;
		volumeLerpTime			= 0.003f;
		
		audio.clip 				= heartBeat;
		StartCoroutine(playHeartBeat(1));
	}
	
	IEnumerator playHeartBeat(float sec){
		yield return new WaitForSeconds(sec);
		
		isVolumeRaise 		= true;
		isSilence			= false;
		volumeLerp			= 0;
		volumeLerpTo		= 1;
	}
	
	public void playMissionSuccess(){
		if(!GameDataScript.isMusicOn){
				return;
		}
		
		// The one-shot plays through the same source, so the volume jumps to full on the next
		// Update and any fade still running ends there.
		volumeLerp = 1;
		audio.PlayOneShot(missionComplete);
	}
	
	public void playOneShot(AudioClip musicClip){
		if(!GameDataScript.isMusicOn){
			return;
		}
		
		volumeLerp = 1;
		audio.PlayOneShot(musicClip);
	}
}
