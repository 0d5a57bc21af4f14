/*
 * Runs a mission to kill six mutants, with a short 90-second bonus window. Start configures the
 * MissionMonitor on this GameObject, closes extraction and sets fog. Each frame, Update plays
 * chase music and keeps extraction closed while more monsters have seen the player than have died.
 * When exactly numOfMonsters are dead, it restores normal music, clears AgentNavMeshScript's seen
 * count and marks the mission extracted.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_17_Rules : MonoBehaviour {
	public static string panelString = "Mission 17\nMousetrap";
	public static string descriptionStringMain = "Mission 17 - Mousetrap\n\n" +
		"     An abandoned enemy base have landmines planted near the gate. Lets use this to eliminate the remaining Mutant soldiers. Avoid stepping on the clean part of the ground. \n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * * \n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_17";
	
	float timeSecBonusLimit = 90.0f; // in seconds
	int timeBonusTP = 1300;
	
	int numOfMonsters = 6;
	int numOfEnemies = 0;
	
	int numOfCivilians = 0;
	
	int numOfExtraEnemies = 0;
	
	int techPointValue = 1000;
	
	int truckFoundCount;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfEnemiesDisabled;
	
	private bool isTechPoint1000Acquired;
	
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
		
		// Stays closed; the mission ends through the isExtracted flag set in Update once all
		// monsters are dead.
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
		
		//thick fog set for this mission
		RenderSettings.fogDensity = 0.06f;
	}
	
	
	// Update is called once per frame
	void Update () {
		// Compares spotters with kills: seen by 4 with 3 dead keeps the chase on; at 4 dead it
		// stops.
		if (TZombieAgentScript.playerSeenCount > LifeScript.monsterDeadCount){
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint();
		}
		
		// Equality with 6, so the mission completes only on the frame the dead count is exactly 6.
		if(LifeScript.monsterDeadCount == numOfMonsters){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
			ExtractionPointScript.isExtracted = true;
		}
		
	}

	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString, "Mission_18");
	}
}
