/*
 * Runs the diversion training, where the extraction point starts open and breaking the rules
 * closes it. Awake stores the selected Training mission, and Start configures MissionMonitor with
 * three enemies, a 30 time limit and an 800 bonus. Being seen shows a spotted message, starts
 * chase music and disables extraction. Putting any enemy down shows a shot-down message and
 * disables extraction.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Training_15_Rules : MonoBehaviour
{
	public AgentNavMeshScript nurse1;
	public AgentNavMeshScript nurse2;
	
	MissionMonitor missionMonitor;
	MusicScript gameMusic;
	
	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Training";
	string missionString = "Training_15";
	string statusString1 = "You shot down a soldier. \nMission Failed!" ;
	string statusString2 = "You've been spotted. \nMission Failed!" ;
	
	float timeSecBonusLimit = 30;
	int timeBonusTP = 800;
	int numOfEnemies = 3;
	public static string panelString = "Training 15\nDiversion";
	public static string descriptionStringMain = "Training 15 - Diversion\n\n" +
	                                         "     If you're outgunned and outnumbered the best way to pass enemies is to create a diversion. Explosions are the best way to make a group of soldiers move out from their post and for you to sneak in.\n\n" +
                                                 "    If you don't carry a bomb use explosive objects near your area.\n\n";
	public static string descriptionString = descriptionStringMain +
	                                         "Difficulty: * * *\n" ;
	void Awake ()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0) {
		}
	}
	
	void Start ()
	{
		int nurseMessage = Random.Range (1,3);
		
		
		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();
		missionMonitor.enableExtractionPoint ();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
	}
	void Update(){
		
		if(AgentNavMeshScript.playerSeenCount >=1){
			missionMonitor.missionStatString = statusString2;
			gameMusic.setChaseMusic ();
			missionMonitor.disableExtractionPoint ();
			// Returning early skips the enemy-count check below on frames when the player is seen,
			// so the spotted text is the one left showing.
			return;
		}
		// One sleeping or dead enemy is enough; for example, putting a single one of the three
		// enemies to sleep disables extraction.
		if(LifeScript.enemySleepingCount + LifeScript.enemyDeadCount >= 1){
			missionMonitor.missionStatString = statusString1;
			// Neither the status text nor the closed extraction point is restored here, and these
			// calls repeat every frame once triggered.
			missionMonitor.disableExtractionPoint ();
		}
	}
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds (delay);
		missionMonitor.missionStatString = "  ";
	}
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Training_16");
	}
}
