/*
 * Runs the bomb-defusal training. Start picks one of three inspector-assigned bombs at random and
 * sets its timeTickSec to 25, closes the extraction point and passes a 40 time limit and an 800
 * bonus to MissionMonitor. Each frame, Update clears isOnOnePosition on both nurse agents if any
 * bomb reports isDead. Once all three report isStopped, it sets ExtractionPointScript.isExtracted,
 * and the enemy and civilian counters only reset the soldier seen counter.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Training_14_Rules : MonoBehaviour
{

	public AgentNavMeshScript nurse1;
	public AgentNavMeshScript nurse2;
	public C4EBombScript bomb1;
	public C4EBombScript bomb2;
	public C4EBombScript bomb3;
	
	MissionMonitor missionMonitor;
	MusicScript gameMusic;
	
	/// <summary>
	/// This is never assigned in this class, so MissionMonitor receives 0 enemies, just as it
	/// receives 0 extra enemies.
	/// </summary>
	int numOfEnemies;
	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Training";
	string missionString = "Training_14";
	string statusString1 = "You shot down the wrong soldier. \nMission Failed! \n You Lost 5000TP." ;

	float timeSecBonusLimit = 40;
	int timeBonusTP = 800;
	public static string panelString = "Training 14\nPerfect Timing";
	public static string descriptionStringMain = "Training 14 - Perfect Timing\n\n" +
	                                         "     Defuse All 3 bombs, start with the shortest time setting then to the next. An explosion will cause a chain reaction.\n\n" +
                                                 "     \n\n";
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

		// Range(1,4) yields 1 to 3; only the chosen bomb gets 25, and the other two keep whatever
		// timeTickSec they already hold.
		int setBombTime = Random.Range (1,4);
		if(setBombTime == 1){
			bomb1.timeTickSec = 25f;
		}
		else if(setBombTime == 2){
			bomb2.timeTickSec = 25f;
		}
		else if(setBombTime == 3){
			bomb3.timeTickSec = 25f;
		}
		
		
		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();
		missionMonitor.disableExtractionPoint ();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
	}
	void Update(){
		
		// Any single bomb reporting isDead is enough, and the assignments repeat every frame while
		// it does.
		if(bomb1.isDead || bomb2.isDead || bomb3.isDead){
			nurse1.isOnOnePosition =false;
			nurse2.isOnOnePosition =false;
		}
		
		
		
		
		// All three bombs must be stopped at the same time; two stopped and one still running sets
		// nothing.
		if(bomb1.isStopped && bomb2.isStopped && bomb3.isStopped){
			ExtractionPointScript.isExtracted = true;
		}
		
		if(AgentNavMeshScript.playerSeenCount >=1){
		}
		if(LifeScript.civilianSleepingCount + LifeScript.civilianDeadCount >= 1){
			AgentNavMeshScript.playerSeenCount = 0;
		}else {
			if(LifeScript.enemySleepingCount + LifeScript.enemyDeadCount == 1){
				AgentNavMeshScript.playerSeenCount = 0;
			}
		}
	}
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds (delay);
		missionMonitor.missionStatString = "  ";
	}
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Training_15");
	}
}
