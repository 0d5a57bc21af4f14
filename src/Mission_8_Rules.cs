/*
 * Runs the airstrip mission's rules. Awake stores the selected chapter and mission, and Start
 * copies four enemies and the time bonus values into the sibling MissionMonitor and disables its
 * extraction point. Update starts chase music whenever either agent type's static seen counter is
 * positive. Once four enemies are asleep or dead, it clears the soldier seen counter and sets
 * ExtractionPointScript.isExtracted directly, while the extraction point stays disabled.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Mission_8_Rules : MonoBehaviour
{
	MissionMonitor missionMonitor;
	MusicScript gameMusic;

	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Chapter1";
	string missionString = "Mission_8";
	string statusString3 = "Civilians have died, mission failed.";
	
	float timeSecBonusLimit = 300;
	int timeBonusTP = 800;
	int numOfEnemies = 4;
	public static string panelString = "Mission 08\nAirstrip Takeover";
	public static string descriptionStringMain = "Mission 08 - Airstrip Takeover\n\n" +
	                                         "     A small Airstrip have been occupied by enemies. We need this area as a forward base to aid our operations. \n\n" +
                                                 "Disable all enemies and take control of the airstrip. \n\n";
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
		missionMonitor.disableExtractionPoint ();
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
		if(TZombieAgentScript.playerSeenCount >=1){
			gameMusic.setChaseMusic ();
		}
		// Dead and sleeping enemies both count toward the limit: with 4 as the limit, 3 asleep
		// plus 1 dead meets it. The music is not switched back here; only the soldier seen counter
		// is cleared.
		if(LifeScript.enemyDeadCount + LifeScript.enemySleepingCount >= numOfEnemies){
			AgentNavMeshScript.playerSeenCount = 0;
			ExtractionPointScript.isExtracted = true;
		}
	}
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds (delay);
		missionMonitor.missionStatString = "  ";
	}
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_9");
	}
}
