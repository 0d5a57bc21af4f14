using UnityEngine;

/// <summary>
/// Menu music on the persistent /MenuMusic object. It plays the menu loop and the mission-start
/// jingle, and honours the music setting as MusicScript does.
/// </summary>
public class MenuMusicScript : MonoBehaviour {

	public AudioClip menuMusic;
	public AudioClip missionStart;

	public bool isPlaying {
		get { return audio.isPlaying; }
	}

	void Awake () {
		// Kept across scene loads so menus and missions find the same player.
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		playMenuMusic();
	}

	void Update () {
		if(audio.isPlaying && !GameDataScript.isMusicOn){
			audio.Stop();
		}
	}

	public void playMenuMusic(){
		if(!GameDataScript.isMusicOn){
			return;
		}
		audio.clip = menuMusic;
		audio.loop = true;
		audio.Play();
	}

	public void stopMenuMusic(){
		audio.Stop();
	}

	public void playMissionStart(){
		if(!GameDataScript.isMusicOn){
			return;
		}
		audio.PlayOneShot(missionStart);
	}
}
