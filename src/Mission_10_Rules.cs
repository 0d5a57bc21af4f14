/*
 * Runs an infiltration mission with six enemies and extraction open from the start. Start
 * configures the MissionMonitor on this GameObject. Update plays chase music while either agent
 * type's static seen count is at least 1. It returns to normal music once dead plus sleeping
 * enemies reach numOfEnemies.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_10_Rules : MonoBehaviour {
	public static string panelString = "Mission 10\nTWELVE";
	public static string descriptionStringMain = "Mission 10 - TWELVE\n\n" +
		"     An underground base codenamed “TWELVE”, its a Research and Development base of some sort. \n\n" +
			"Infiltrate all underground levels and find out what it’s for.\n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * \n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_10";
	
	string statusString3 = "Civilians have died, mission failed.";
	
	float timeSecBonusLimit = 200.0f; // in seconds
	int timeBonusTP = 1000;
	
	int numOfMonsters = 0;
	/// <summary>
	/// Used both as the MissionMonitor count and as the threshold for calming the music in Update.
	/// </summary>
	int numOfEnemies = 6;
	
	int numOfExtraEnemies = 0;
	
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	
	
	void Awake () {
		
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;// lets just set it to so..

		
		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0){
		}
	}
	
	void Start(){
		
		//this is to trigger on the game object
		missionMonitor = this.gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		
		missionMonitor.enableExtractionPoint();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
		
	}
	
	
	// Update is called once per frame
	void Update () {
		// Both agent types are checked, so being seen by either one starts chase music.
		if(AgentNavMeshScript.playerSeenCount >= 1){
			gameMusic.setChaseMusic();
		}
		
		if(TZombieAgentScript.playerSeenCount >= 1){
			gameMusic.setChaseMusic();
		}
		
		// Sleeping enemies count as disabled: 4 dead plus 2 sleeping gives 6, which meets 6. Only
		// AgentNavMeshScript's count is reset, so a TZombieAgentScript count of 1 or more turns
		// chase music back on in the next frame.
		if ((LifeScript.enemyDeadCount + LifeScript.enemySleepingCount) >= numOfEnemies){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
		}
		
	}

	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		// Unlocks Mission_11 within this chapter.
		GameDataScript.setUnlockMission(chapterString, "Mission_11");
	}
}
