/*
 * Runs the gate training. Awake stores the selected Training mission, and Start opens the
 * extraction point and hands MissionMonitor two enemies, a 60 time limit and 1000 bonus points.
 * Each frame, Update plays chase music while the soldier seen counter is positive. A dead civilian
 * suppresses the normal-music branch and just zeroes that counter.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Training_11_Rules : MonoBehaviour
{
	MissionMonitor missionMonitor;
	MusicScript gameMusic;

	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Training";
	string missionString = "Training_11";
	
	float timeSecBonusLimit = 60;
	int timeBonusTP = 1000;
	int numOfEnemies = 2;
	public static string panelString = "Training 11\nPast the gate";
	public static string descriptionStringMain = "Training 11 - Past the gate\n\n" +
	                                         "     Get inside the facility without being detected. Only the enemies can open the automated gate, put them to sleep near the gate to keep it open.\n\n" +
                                                 "    If we have full control of the base you can open any gates freely.\n\n";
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
			gameMusic.setChaseMusic ();
		}
		// This is checked first so a civilian death takes precedence: the sleeping-enemy branch is
		// skipped for as long as this counter stays at 1 or more.
		if(LifeScript.civilianDeadCount >=1){
			AgentNavMeshScript.playerSeenCount = 0;
		} else{
		// This needs an exact match: with 2 enemies, both must be asleep, and a killed enemy holds
		// the sleeping count to at most 1.
		if(LifeScript.enemySleepingCount == numOfEnemies){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
			
		}
		}

	}
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds (delay);
		missionMonitor.missionStatString = "  ";
	}
	/// <summary>
	/// The value argument is ignored; this only unlocks Training_12.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Training_12");
	}
}
