/*
 * Runs a mission to clear a depot of five enemies while keeping its gas tanks intact. Start
 * configures the MissionMonitor on this GameObject, closes extraction and sets the scene fog. Each
 * frame, Update first checks for a tank explosion, which shows the leak message and ends the frame
 * early. Otherwise, being seen by either agent type plays chase music and closes extraction.
 * Disabling all enemies restores normal music and reopens extraction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_14_Rules : MonoBehaviour {
	public static string panelString = "Mission 14\nSupply Depot";
	public static string descriptionStringMain = "Mission 14 - Supply Depot\n\n" +
		"     We have located the source of chemicals supplying the Research Base. Disable all enemies and take control of the facility.\n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * *\n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_14";
	
	/// <summary>
	/// Shown when any gas tank has exploded; Update then keeps extraction closed.
	/// </summary>
	string statusString2 = "Mutagens have leaked.\n Mission Failed";
	string statusString3 = "Civilians have died, mission failed.";
	
	float timeSecBonusLimit = 190.0f; // in seconds
	int timeBonusTP = 1100;
	
	int numOfMonsters = 0;
	int numOfEnemies = 5;
	
	int numOfExtraEnemies = 0;
	
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfEnemiesDisabled;
	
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
		
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
		
		//thick fog set for this mission
		RenderSettings.fogDensity = 0.04f;
	}
	
	
	// Update is called once per frame
	void Update () {
		// The early return skips every later check, so after one explosion nothing in this method
		// can reopen extraction.
		if (C4EBombScript.gazTankExplosionsCount > 0){
			missionMonitor.missionStatString = statusString2;
			missionMonitor.disableExtractionPoint();
			return;
		}
		
		if(AgentNavMeshScript.playerSeenCount >= 1){
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint();
		}
		
		if(TZombieAgentScript.playerSeenCount >= 1){
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint();
		}
		
		// Runs after the two seen checks, so in a frame where both hold, extraction ends up open
		// again. For example, 3 dead plus 2 sleeping gives 5, which meets 5.
		if ((LifeScript.enemyDeadCount + LifeScript.enemySleepingCount) >= numOfEnemies){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
			missionMonitor.enableExtractionPoint();
		}
		
	}

	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString, "Mission_15");
	}
}
