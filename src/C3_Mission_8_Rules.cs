/*
 * Sets up and runs the rules for one stealth mission in a Unity scene. Awake writes the chapter
 * and mission keys into GameDataScript's static selection and caches scene objects. Start passes
 * the description, time bonus and enemy counts to the MissionMonitor on this GameObject, opens
 * extraction and hides the portal. Each frame, Update checks three SeenTrigger flags and
 * DemonAgentScript's static seen count. From these it shows the portal, switches to chase music
 * and closes extraction, or restores normal music once. MsgUnlockNextStage unlocks Mission_9 of
 * Chapter3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class C3_Mission_8_Rules : MonoBehaviour {
	public static string panelString = "Mission 8\nBigfoot";
	public static string descriptionStringMain = "Mission 8 - Bigfoot\n\n" +
		"     Another beast has crossed your path but this one is a bipedal. " +
			"Follow its tracks and see what it is and where its heading. " +
			"Stay hidden and do not engage.\n\n\n\n";
	
	/// <summary>
	/// Static initializers run in textual order, so descriptionStringMain above is already set
	/// here. Declared below this line, it would still be null, and the result would hold only the
	/// difficulty line.
	/// </summary>
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * * \n";
		
	string chapterString = "Chapter3";
	string missionString = "Mission_8";
	
	string statusString1 = "Mission Complete!";
	string statusString2 = "The truck got away.\n Mission Failed!";
	
	/// <summary>
	/// Handed to MissionMonitor in Start; 180 seconds is a three-minute bonus window.
	/// </summary>
	float timeSecBonusLimit = 180.0f; // in seconds
	int timeBonusTP = 1300;
	
	int numOfMonsters = 1;
	
	public SeenTrigger seenTrigger1;
	public SeenTrigger seenTrigger2;
	public SeenTrigger seenTrigger3;
	
	public GameObject portal;
	
	/// <summary>
	/// Latch that makes the switch back to normal music happen only on the first frame seenTrigger3
	/// is found triggered.
	/// </summary>
	bool isMusicChanged;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfEnemies;
	private int numOfExtraEnemies;
	private int numOfCivilians;
	private int numOfEnemiesDisabled;
	
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	
	/// <summary>
	/// GameObject.Find needs objects named exactly "Main Camera", "MainPlayer" and
	/// "MissionMonitor"; if one is missing, Find returns null and GetComponent throws.
	/// </summary>
	void Awake () {
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;// lets just set it to so..
		
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		missMonitor = GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		
		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0){
		}
		
		isMusicChanged = false;
	}
	
	void Start(){
		
		//this is to trigger on the game object
		missionMonitor = this.gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		
		// Extraction is open from the start in this mission; Update closes it once the player is
		// seen.
		missionMonitor.enableExtractionPoint();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
		
		// The portal stays hidden until the first two triggers fire without the player being seen.
		portal.SetActive(false);
	}
	
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, and nothing here hides the portal again, so once both triggers fire
		// with a seen count of 0 the portal stays active.
		if(seenTrigger1.isTriggered && seenTrigger2.isTriggered 
			&& DemonAgentScript.playerSeenCount == 0){
			
			portal.SetActive(true);
		}
	
		
		// Re-applied every frame while the count is at least 1 and extraction has not happened;
		// nothing in this class reopens extraction afterwards.
		if(DemonAgentScript.playerSeenCount >= 1 && 
		   !ExtractionPointScript.isExtracted){
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint();
		}
		
		if(seenTrigger3.isTriggered && !isMusicChanged){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			isMusicChanged = true;
		}
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so with Time.timeScale at 0.5 and sec 1 the reset comes
	/// after about 2 real seconds.
	/// </summary>
	IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds (sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission("Chapter3", "Mission_9");
	}
	
	void LateUpdate(){
		
	}
}
