/*
 * Runs a hunt mission against six mutants, shown as a live remaining count. Start configures the
 * MissionMonitor on this GameObject and closes extraction. Each frame, Update plays chase music
 * while either agent type's seen count is at least 1. It rewrites the status line, and marks the
 * mission extracted once exactly numOfMonsters monsters are dead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_12_Rules : MonoBehaviour {
	public static string panelString = "Mission 12\nUndead Soldiers";
	public static string descriptionStringMain = "Mission 12 - Undead Soldiers\n\n" +
		"     Some of the mutant experiments have been spotted outside the research base. Eliminate all of them before they reach nearby towns. They lost any signs of intelligence so you can easily outsmart them.\n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * *\n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_12";
	
	string statusString3 = "Civilians have died, mission failed.";
	
	float timeSecBonusLimit = 190.0f; // in seconds
	int timeBonusTP = 1300;
	
	/// <summary>
	/// Only monsters matter here; numOfEnemies stays 0, so MissionMonitor is told there are no
	/// regular enemies.
	/// </summary>
	int numOfMonsters = 6;
	int numOfEnemies = 0;
	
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
		
		// Recomputed every frame: with 4 monsters dead, the status reads "Remaining Mutants: 2".
		int remainingMonsters = numOfMonsters - LifeScript.monsterDeadCount;
		missionMonitor.missionStatString = "Remaining Mutants: " + remainingMonsters;
		
		// Equality, so the branch fires only while the dead count is exactly 6; a count past 6
		// would never trigger it and would show a negative remainder.
		if (LifeScript.monsterDeadCount == numOfMonsters){
			AgentNavMeshScript.playerSeenCount = 0;
			ExtractionPointScript.isExtracted = true;
		}
		
	}

	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString, "Mission_13");
	}
}
