/*
 * Runs a bomb-defusal mission. Start configures the MissionMonitor on this GameObject and closes
 * extraction. Each frame, Update plays chase music while either agent type's seen count is at
 * least 1, and resets both seen counts once all six monsters die. It marks the mission extracted
 * when bomb1 is stopped, and failed when bomb1 is dead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_13_Rules : MonoBehaviour {
	public static string panelString = "Mission 13\nSelf Destruct";
	public static string descriptionStringMain = "Mission 13 - Self Destruct\n\n" +
		"     A self destruct mechanism has been triggered in the Research base. This could blow up the entire facility and could cause a leak of mutagens. \n\nFind the bomb control machine and defuse it before it blows up.\n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * \n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_13";
	
	string statusString3 = "Civilians have died, mission failed.";
	
	float timeSecBonusLimit = 190.0f; // in seconds
	int timeBonusTP = 1200;
	
	int numOfMonsters = 6;
	int numOfEnemies = 0;
	
	int numOfExtraEnemies = 0;
	
	/// <summary>
	/// Assigned in the Inspector; Update reads it every frame without a null check.
	/// </summary>
	public C4EBombScript bomb1;
	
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
		
		// Music resets when all 6 monsters are dead while the mission is still on.
		if (LifeScript.monsterDeadCount == numOfMonsters && !missionMonitor.isMissionFail){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			// Both agent seen counts are cleared, so neither chase check fires again unless
			// something raises them.
			AgentNavMeshScript.playerSeenCount = 0;
			TZombieAgentScript.playerSeenCount = 0;
		}
		
		// Both bomb checks run every frame, so if isStopped and isDead are both true, the mission
		// is flagged extracted and failed in the same frame.
		if (bomb1.isStopped){
			ExtractionPointScript.isExtracted = true;
		}
		
		if (bomb1.isDead){
			missionMonitor.isMissionFail = true;
		}
	}

	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString, "Mission_14");
	}
}
