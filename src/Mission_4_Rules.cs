/*
 * Runs a rescue mission: enemies must be down and the prison door gone before extraction opens,
 * and any civilian death fails the mission. Awake records the current chapter and mission. On a
 * replay it also activates one extra enemy and lowers the tech-point pickup to 100 points. Update
 * first checks for failure and returns early. It then handles the chase, the all-down state with
 * its two status messages, and a one-time tech-point credit.
 */
using UnityEngine;
using System.Collections;

public class Mission_4_Rules : MonoBehaviour
{
	private string chapterString = "Chapter1";
	private string missionString = "Mission_4";
	public static string panelString = "Mission 04\nHospital Siege";
	public static string descriptionStringMain = "Mission 04 - Hospital Siege\n\n     A nearby makeshift hospital have been raided by enemy for an unknown reason. Eliminate all enemies and take control of the hospital area. Investigate the area and try to know what they’re after.\n\n";
	
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * \n";
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	public GameObject extraEnemy1;
	public GameObject extraEnemy2;
	private int numOfExtraEnemies;
	public GameObject prisonDoor;
	public GameObject techPoint1000;
	private bool isPrisonersFree;
	private bool isTechPoint1000Acquired;

	private string statusString1 = "All enemies are down, free the civilians.";
	private string statusString2 = "Get to the extraction point to complete the mission.";
	private string statusString3 = "Civilians have died. \nMission Failed!";
	
	private float timeSecBonusLimit = 300f;
	private int timeBonusTP = 500;
	private int numOfEnemies = 3;
	private int techPointValue = 1000;
	
	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
			extraEnemy1.SetActive (true);
			// A replay counts 4 enemies, and Start sends that value on.
			numOfEnemies ++;
			techPointValue = 100;
			techPoint1000.SendMessage ("setObjectText", "100 TP");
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
		
		// Check if Player is seen
		if ((AgentNavMeshScript.playerSeenCount >= 1))
		{
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint ();
		}
		
		if (LifeScript.enemySleepingCount + LifeScript.enemyDeadCount >= numOfEnemies)
		{
			// Only an empty status is replaced, so the first message never overwrites a later one.
			if (missionMonitor.missionStatString == string.Empty)
			{
				missionMonitor.missionStatString = statusString1;
			}
			
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
			
			// The door reference compares equal to null once its object is destroyed;
			// isPrisonersFree makes this block run once.
			if (prisonDoor == null && !isPrisonersFree)
			{
				isPrisonersFree = true;
				missionMonitor.missionStatString = statusString2;
				missionMonitor.enableExtractionPoint ();
				// DisableMissionStat writes two spaces rather than an empty string, so the
				// empty-status check above fails afterward and the first message is not shown
				// again.
				StartCoroutine(DisableMissionStat(6f));
			}
			
		}
		
		// Independent of enemy state: picking up the object credits techPointValue once, 1000 on a
		// first run or 100 on a replay.
		if (!techPoint1000.activeInHierarchy && !isTechPoint1000Acquired)
		{
			isTechPoint1000Acquired = true;
			GameDataScript.creditTechPoints(techPointValue);
		}
		
	}
	
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	/// <summary>
	/// Unlocks Mission_5 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_5");
	}
	
}
