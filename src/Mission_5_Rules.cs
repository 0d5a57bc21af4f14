/*
 * Runs a bomb-defusal mission in which the mutant specimen and the civilians must survive. Awake
 * records the current chapter and mission. Start keeps extraction disabled and sends the mission
 * data to the MissionMonitor. Update checks two failure conditions first, and each returns early
 * with a failure status and failure music. It then disables extraction while the player is seen
 * and sets the extraction flag once both bombs report stopped.
 */
using UnityEngine;
using System.Collections;

public class Mission_5_Rules : MonoBehaviour
{
	private string chapterString = "Chapter1";
	private string missionString = "Mission_5";
	public static string panelString = "Mission 05\nBomb Defusal";
	public static string descriptionStringMain = "Mission 05 - Bomb Defusal\n\n     The enemies were trying to dispose a some sort of mutated human in one of the quarantine cell in the hospital. They have planted 2 bombs somewhere in the area. Disable all bombs, we need the specimen for further investigation.\n\n";
	
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * \n";
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private int numOfEnemies;
	public GameObject extraEnemy1;
	public GameObject extraEnemy2;
	private int numOfExtraEnemies;
	public GameObject prisonDoor;
	public GameObject techPoint1000;
	private bool isPrisonersFree;
	public GameObject civilian1;
	public GameObject civilian2;
	public GameObject civilian3;
	public C4EBombScript bomb1;
	public C4EBombScript bomb2;
	
	private string statusString1 = "All bombs are disabled.";
	private string statusString2 = "Mutant specimen died. \nMission Failed!";
	private string statusString3 = "Civilians have died. \nMission Failed!";
	
	private float timeSecBonusLimit = 300f;
	private int timeBonusTP = 500;
	
	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Get the Mission Monitor and disable some feature
		missionMonitor = gameObject.GetComponent<MissionMonitor> ();
		// Get the MusicScript from MusicManager
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();
		
		// Disable the Extraction Point
		missionMonitor.disableExtractionPoint ();
		
		// Send the Informations to Mission Monitor
		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Check if civilian is dead
		if (LifeScript.civilianDeadCount >= 1 && !GameDataScript.isEndGame)
		{
			missionMonitor.missionStatString = statusString3;
			gameMusic.setGameMusic(gameMusic.MissionFail1);
			return;
		}

		
		// Any monster death counts as losing the specimen; both failure checks are skipped once
		// GameDataScript.isEndGame is true.
		if (LifeScript.monsterDeadCount >= 1 && !GameDataScript.isEndGame)
		{
			missionMonitor.missionStatString = statusString2;
			gameMusic.setGameMusic(gameMusic.MissionFail1);
			return;
		}
		
		// Check if Player is seen
		if ((AgentNavMeshScript.playerSeenCount >= 1))
		{
			missionMonitor.disableExtractionPoint ();
		}
		

		
		// Both bomb scripts must report isStopped on the same frame; the order in which they were
		// defused does not matter.
		if (bomb1.isStopped && bomb2.isStopped)
		{
			ExtractionPointScript.isExtracted = true;
		}
		
	}
	
	/// <summary>
	/// Waits delay seconds of scaled time, then sets the status text to two spaces.
	/// </summary>
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	/// <summary>
	/// Unlocks Mission_6 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_6");
	}
	
}
