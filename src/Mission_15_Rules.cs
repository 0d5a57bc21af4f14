/*
 * Runs a mission to find three trucks, with a one-time tech-point pickup. In Awake, a prior clear
 * time lowers the pickup reward and relabels it. Each frame, Update shows the trucks found, from
 * WayPointOScript's static waypoint count. A gas tank explosion overrides that message and ends
 * the frame early. Being seen plays chase music and closes extraction, and disabling all enemies
 * calms the music. Reaching all three waypoints marks the mission extracted. The pickup is
 * credited once when its object goes inactive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_15_Rules : MonoBehaviour {
	public static string panelString = "Mission 15\nMissing Trucks";
	public static string descriptionStringMain = "Mission 15 - Missing Trucks\n\n" +
		"     The supply depot is missing 3 trucks containing more mutagens. These mutagens are basically a biological weapon, find the trucks and secure the mutagens. \n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * * \n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_15";
	
	string statusString1 = "Trucks found: 0";
	string statusString2 = "Mutagens have leaked.\n Mission Failed";
	
	float timeSecBonusLimit = 175.0f; // in seconds
	int timeBonusTP = 1100;
	
	int numOfMonsters = 0;
	int numOfEnemies = 5;
	/// <summary>
	/// Threshold for completion; Update compares the reached count to it with equality.
	/// </summary>
	int numOfWaypoints = 3;
	
	int numOfExtraEnemies = 0;
	public GameObject techPoint1000;
	public Transform truck1;
	public Transform truck2;
	public Transform truck3;
	
	int truckFoundCount;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfEnemiesDisabled;
	
	private bool isTechPoint1000Acquired;
	
	int techPointValue = 1000;
	
	void Awake () {
		
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;// lets just set it to so..

		
		// A cleared mission has a positive clear time, so a replay pays 100 instead of 1000.
		// SendMessage with default options needs a setObjectText receiver on techPoint1000;
		// otherwise Unity logs an error.
		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0){
			techPointValue = 100;
			techPoint1000.SendMessage("setObjectText", "100 TP");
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
		RenderSettings.fogDensity = 0.06f;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Written first so that the leak message just below can overwrite it in the same frame.
		missionMonitor.missionStatString = "Trucks found: " + WayPointOScript.totalWaypointReached;
		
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
		
		if ((LifeScript.enemyDeadCount + LifeScript.enemySleepingCount) >= numOfEnemies){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
		}
		
		// Equality: the branch fires only while exactly 3 waypoints are reached.
		if (WayPointOScript.totalWaypointReached == numOfWaypoints){
			ExtractionPointScript.isExtracted = true;
		}
		
		// The pickup counts as taken when its object becomes inactive. The flag stops
		// techPointValue (1000, or 100 on a replay) from being credited again on every later
		// frame.
		if (!techPoint1000.activeInHierarchy && !isTechPoint1000Acquired){
			isTechPoint1000Acquired = true;
			GameDataScript.creditTechPoints(techPointValue);
		}
	}

	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString, "Mission_16");
	}
}
