/*
 * Runs an escort mission in which any medic death ends the run. Start configures the
 * MissionMonitor on this GameObject, opens extraction and sets fog. Each frame, Update shows the
 * failure message, closes extraction and stops early once a civilian has died. Otherwise it
 * compares how many TZombieAgentScript agents have seen the player with how many monsters are
 * dead. Chase music and closed extraction last until every monster that spotted the player is
 * dead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mission_16_Rules : MonoBehaviour {
	public static string panelString = "Mission 16\nMedic Escort";
	public static string descriptionStringMain = "Mission 16 - Medic Escort\n\n" +
		"     A medical team is needed in a refugee camp. There’s still some mutants roaming around the area. Lead and protect the medics until they reach the camp past the woods. \n\n" + 
			"     These medics are also armed but have limited fighting capability.\n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * * \n";
	
	string chapterString = "Chapter1";
	string missionString = "Mission_16";
	
	string statusString1 = "Medics have died, Mission failed";
	
	float timeSecBonusLimit = 175.0f; // in seconds
	int timeBonusTP = 1300;
	
	int numOfMonsters = 5;
	int numOfEnemies = 0;
	
	/// <summary>
	/// Three medics; the failure check uses any civilian death, not this count.
	/// </summary>
	int numOfCivilians = 3;
	
	int numOfExtraEnemies = 0;
	
	public GameObject techPoint1000;
	public Transform truck1;
	public Transform truck2;
	public Transform truck3;
	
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
		
		// Open from the start; Update closes it only while a spotting monster is still alive or
		// after a civilian death.
		missionMonitor.enableExtractionPoint();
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
		// The return skips the music checks below, so extraction cannot be reopened after a death.
		if (LifeScript.civilianDeadCount >= 1){
			missionMonitor.missionStatString = statusString1;
			missionMonitor.disableExtractionPoint();
			return;
		}
		
		// For example, spotted by 3 with 2 killed gives 3 > 2, so chase music plays and extraction
		// closes. Killing the third makes the counts equal, and the next check restores normal
		// music and reopens extraction.
		if (TZombieAgentScript.playerSeenCount > LifeScript.monsterDeadCount){
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint();
		}
		
		if(LifeScript.monsterDeadCount == TZombieAgentScript.playerSeenCount){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			missionMonitor.enableExtractionPoint();
		}
		
	}

	IEnumerator DisableMissionStat(float delay){
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString, "Mission_17");
	}
}
