/*
 * Applies the low-visibility training rules. Awake stores the selected Training entry, and Start
 * opens the extraction point and passes three enemies and the time bonus into MissionMonitor. Each
 * frame, Update plays chase music while the soldier seen counter is positive. A dead civilian only
 * clears that counter; otherwise, normal music returns when exactly the set number of enemies is
 * asleep.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Training_10_Rules : MonoBehaviour
{
	MissionMonitor missionMonitor;
	MusicScript gameMusic;

	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Training";
	string missionString = "Training_10";
	
	/// <summary>
	/// These values are copied once into MissionMonitor in Start, so changing these fields
	/// afterwards does not change the monitor's copies.
	/// </summary>
	float timeSecBonusLimit = 110;
	int timeBonusTP = 1100;
	int numOfEnemies = 3;
	public static string panelString = "Training 10\nLow Visibility";
	public static string descriptionStringMain = "Training 10 - Low Visibility\n\n" +
	                                         "     Sometimes weather is not on your side but it doesn't stop you from completing the mission. Get to the other side of the base.  \n\n" +
                                                 "\n\n";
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
		if(LifeScript.civilianDeadCount >=1){
			AgentNavMeshScript.playerSeenCount = 0;
		} else{
		// This uses == on the sleeping count alone, so dead enemies do not count: with 3 enemies,
		// 2 asleep and 1 dead never reaches this branch, and neither would a fourth sleeper.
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
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Training_11");
	}
}
