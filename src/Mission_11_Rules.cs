/*
 * Runs a raid mission in which disabling all seven enemies completes the run directly. Start
 * configures the MissionMonitor on this GameObject and closes extraction. Update plays chase music
 * while either agent type's seen count is at least 1. Once dead plus sleeping enemies reach
 * numOfEnemies, it sets ExtractionPointScript.isExtracted instead of opening an extraction point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_11_Rules : MonoBehaviour {
	public static string panelString = "Mission 11\nUnderground Raid";
	public static string descriptionStringMain = "Mission 11 - Underground Raid\n\n" +
		"     This is it, the Research Base responsible for the human mutations. Disable all enemies and take control of the whole base. Mutagen containers are fragile, proceed with caution.\n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * \n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_11";
	
	string statusString3 = "Civilians have died, \nMission failed.";
	
	float timeSecBonusLimit = 230.0f; // in seconds
	int timeBonusTP = 1100;
	
	int numOfMonsters = 0;
	/// <summary>
	/// Threshold for completion in Update; for example, 5 dead plus 2 sleeping gives 7, which meets
	/// it.
	/// </summary>
	int numOfEnemies = 7;
	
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
		
		// Stays closed; completion comes from the isExtracted flag set in Update, not from
		// reaching an extraction point.
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
		
	
	}
	
	
	// Update is called once per frame
	void Update () {
		if(AgentNavMeshScript.playerSeenCount >= 1){
			gameMusic.setChaseMusic();
		}
		
		if(TZombieAgentScript.playerSeenCount >= 1){
			gameMusic.setChaseMusic();
		}
		
		// Music is not set back to normal here; only AgentNavMeshScript's seen count is cleared
		// before the mission is marked as extracted.
		if ((LifeScript.enemyDeadCount + LifeScript.enemySleepingCount) >= numOfEnemies){
			AgentNavMeshScript.playerSeenCount = 0;
			ExtractionPointScript.isExtracted = true;
		}
		
	}
	
	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString, "Mission_12");
	}
}
