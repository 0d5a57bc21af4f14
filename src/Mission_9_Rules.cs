/*
 * Sets up the tracking mission with its extraction point open from the start. Awake publishes the
 * selected chapter and mission, and Start hands MissionMonitor a six-enemy count and the time
 * bonus values. Update switches to chase music whenever either agent type's static seen counter is
 * positive, and it never closes or reopens the extraction point.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Mission_9_Rules : MonoBehaviour
{
	MissionMonitor missionMonitor;
	MusicScript gameMusic;

	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Chapter1";
	string missionString = "Mission_9";
	string statusString3 = "Civilians have died, mission failed.";
	
	float timeSecBonusLimit = 300;
	int timeBonusTP = 800;
	int numOfEnemies = 6;
	public static string panelString = "Mission 09\nTracking Location";
	public static string descriptionStringMain = "Mission 09 - Tracking Location\n\n" +
	                                         "     This area is cloaked in utmost secrecy which no radar can penetrate. Investigate this area and find the location of the Main base.  \n\n" +
                                                 "Enemy soldiers may give leads to the base location, follow them without being seen. \n\n";
	public static string descriptionString = descriptionStringMain +
	                                         "Difficulty: * * * \n" ;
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
		// Extraction is enabled here unconditionally, so the extraction point is reachable from
		// the first frame.
		missionMonitor.enableExtractionPoint ();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
	}
	void Update(){
		// The two checks are independent: either counter above zero is enough, and the call
		// repeats every frame while it stays so.
		if(AgentNavMeshScript.playerSeenCount >=1){
			gameMusic.setChaseMusic ();
		}
		if(TZombieAgentScript.playerSeenCount >=1){
			gameMusic.setChaseMusic ();
		}
		// With six enemies asleep or dead, normal music returns and the shared seen counters are
		// cleared.
		if(LifeScript.enemyDeadCount + LifeScript.enemySleepingCount >= numOfEnemies){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
			TZombieAgentScript.playerSeenCount = 0;
		}
	}
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds (delay);
		missionMonitor.missionStatString = "  ";
	}
	/// <summary>
	/// The value argument is not read; the call only unlocks Mission_10 in Chapter1 through
	/// GameDataScript.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_10");
	}
}
