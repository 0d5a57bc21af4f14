/*
 * Runs one mission's rules from the object that also carries MissionMonitor. Awake records the
 * selected chapter and mission. Start gives the monitor the bonus and enemy settings and turns off
 * the extraction point. Update polls shared static counters each frame to choose chase or normal
 * music. Once both document objects are inactive, it reopens extraction, shows a status line and
 * schedules that line to be cleared; MsgUnlockNextStage unlocks the following mission.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Mission_7_Rules : MonoBehaviour
{
	public GameObject document1;
	public GameObject document2;

	MissionMonitor missionMonitor;
	MusicScript gameMusic;

	int numOfMonsters;
	int numOfExtraEnemies;

	bool isPrisonersFree;
	bool isDocumentAcquired;
	
	string chapterString = "Chapter1";
	string missionString = "Mission_7";
	string statusString1 = "All documents acquired, get to the extraction point to complete the mission.";
	
	float timeSecBonusLimit = 300;
	int timeBonusTP = 800;
	int numOfEnemies = 5;

	public static string panelString = "Mission 07\nWeapons Base";
	public static string descriptionStringMain = "Mission 07 - Weapons Base\n\n" +
	                                         "     Infiltrate an Old Weapons Development base codenamed “ELEVEN”. Get any information you can find then go back. The base is guarded, avoid detection. \n\n" +
	                                                "";
	/// <summary>
	/// Static initializers run in textual order, so descriptionStringMain must stay declared above
	/// this line; otherwise it is still null here and only the difficulty line would remain.
	/// </summary>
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
		// This check runs after the chase checks, so in a frame where five or more enemies are
		// asleep or dead, the normal track replaces the chase one.
		if(LifeScript.enemyDeadCount + LifeScript.enemySleepingCount >= numOfEnemies){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
		}

		// isDocumentAcquired makes this block fire once; without it, the coroutine would restart
		// and the extraction point would be re-enabled every frame.
		if (!document1.activeInHierarchy && !document2.activeInHierarchy && !isDocumentAcquired) {
			isDocumentAcquired = true;
			gameMusic.setGameMusic(gameMusic.gameNormal);
			missionMonitor.missionStatString = statusString1;
			missionMonitor.enableExtractionPoint();
			StartCoroutine (DisableMissionStat(6f));
			AgentNavMeshScript.playerSeenCount = 0;
		}
	}
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds (delay);
		missionMonitor.missionStatString = "  ";
	}
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_8");
	}
}
