/*
 * Sets up and runs a mission that opens extraction only after two documents are collected. Awake
 * records the chapter and mission keys in GameDataScript and caches scene objects. Start pushes
 * the description, time bonus and enemy counts into the MissionMonitor on this GameObject, and
 * closes extraction. Each frame, Update closes teloport1 once civilianMonster sleeps or dies. When
 * both document objects are inactive, it opens extraction and shows an exit hint. Being seen by a
 * DemonAgentScript switches to chase music and closes extraction again. MsgUnlockNextStage unlocks
 * Mission_10 of Chapter3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class C3_Mission_9_Rules : MonoBehaviour {
	public static string panelString = "Mission 9\nBeast's Lair";
	public static string descriptionStringMain = "Mission 9 - Beast's Lair\n\n" +
		"     This looks like ruins of an old research facility where they may have " +
			"created a portal device. Investigate the the area and take " +
			"any documents you could find. Be careful, something could randomly spawn out of nowhere. " +
			"Reach the other side for extraction.\n\n\n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * * \n";
	
	string chapterString = "Chapter3";
	string missionString = "Mission_9";
	
	string statusString1 = "Mission Complete!";
	string statusString2 = "The truck got away.\n Mission Failed!";
	
	float timeSecBonusLimit = 180.0f; // in seconds
	int timeBonusTP = 1300;
	
	int numOfMonsters = 1;
	/// <summary>
	/// May be left unassigned; Update then skips the teleport check.
	/// </summary>
	public LifeScript civilianMonster;
	
	int numOfCivilians = 1;
	public GameObject teloport1;
	
	public CollectibleObject document1;
	public CollectibleObject document2;
	
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfEnemies;
	private int numOfExtraEnemies;
	private int numOfEnemiesDisabled;
	
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	
	void Awake () {
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;// lets just set it to so..
		
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		missMonitor = GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		
		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0){
		}
	}
	
	void Start(){
		
		//this is to trigger on the game object
		missionMonitor = this.gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		
		// Starts closed; Update opens it only when both documents are gone.
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
	}
	
	
	// Update is called once per frame
	void Update () {
		if (civilianMonster != null){
			if(civilianMonster.isSleeping || civilianMonster.isDead){
				// Repeated every frame after the condition holds, which only keeps the teleport
				// inactive.
				teloport1.SetActive(false);
			}
		}
		
		// A document counts as taken when its GameObject is inactive in the hierarchy, which is
		// also true if a parent object is deactivated.
		if(!document1.gameObject.activeInHierarchy && !document2.gameObject.activeInHierarchy){
			missionMonitor.missionStatString = "Documents found now get out. \nUse the portals.";
			missionMonitor.enableExtractionPoint();
		}
		
		// Runs after the document check in the same frame, so being seen wins: extraction opened
		// just above is closed again before the frame ends.
		if(DemonAgentScript.playerSeenCount >= 1 && 
		   !ExtractionPointScript.isExtracted){
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint();
		}
	
		
	}
	
	IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds (sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		// Unlocks Chapter3 Mission_10 whatever value is passed.
		GameDataScript.setUnlockMission("Chapter3", "Mission_10");
	}
	
	void LateUpdate(){
		
	}
}
