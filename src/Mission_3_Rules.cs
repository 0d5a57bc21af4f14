/*
 * Runs a fetch mission in which the player takes a document and returns to extraction, with a
 * tech-point pickup on the side. Awake records the current chapter and mission. On a replay it
 * also activates two extra enemies and lowers the pickup to 100 points, relabelling it through
 * SendMessage. Update treats the document or the pickup object becoming inactive as collected,
 * with a flag for each so each acts once. Taking the document enables extraction and shows a
 * status message that a coroutine clears after six seconds.
 */
using UnityEngine;
using System.Collections;

public class Mission_3_Rules : MonoBehaviour
{

	private string chapterString = "Chapter1";
	private string missionString = "Mission_3";
	public static string panelString = "Mission 03\nTech Document";
	public static string descriptionStringMain = "Mission 03 - Tech Document\n\n     Our informant have located a document which contains the location of an enemy tech base. The area is heavily guarded, get the document, go back, and avoid being seen.\n\n";
	
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * \n";
	private int numOfExtraEnemies;
	public GameObject extraEnemy1;
	public GameObject extraEnemy2;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private bool isDocumentAcquired;
	public GameObject document;
	public GameObject techPoint500;
	private bool isTechPoint500Acquired;
	
	private string statusString1 = "Document acquired, go back to complete the mission.";
	
	private float timeSecBonusLimit = 300f;
	private int timeBonusTP = 800;
	private int numOfEnemies = 4;
	private int techPointValue = 500;
	public Material nightSky;
	public Material daySky;
	
	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
			// Runs before Start, so on a replay the monitor receives 6 enemies and the pickup
			// later credits 100 instead of 500.
			extraEnemy1.SetActive (true);
			extraEnemy2.SetActive(true);
			numOfEnemies += 2;
			techPointValue = 100;
			techPoint500.SendMessage ("setObjectText", "100 TP");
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
		
		// Check if Enemy is Chasing Player
		if ((AgentNavMeshScript.playerSeenCount >= 1))
		{
			gameMusic.setChaseMusic();
		}
		
		// Exact equality with numOfEnemies; this branch enables extraction only after the document
		// is taken, while taking the document also enables extraction by itself below.
		if (LifeScript.enemySleepingCount + LifeScript.enemyDeadCount == numOfEnemies)
		{
			gameMusic.setGameMusic (gameMusic.gameNormal);
			// Clearing the static seen count keeps the chase music check above from firing again
			// on the next frame.
			AgentNavMeshScript.playerSeenCount = 0;
			
			if (isDocumentAcquired)
			{
				missionMonitor.enableExtractionPoint ();
			}
			
		}
		
		// An inactive document counts as picked up; isDocumentAcquired keeps the message and the
		// coroutine from restarting every frame.
		if (!document.activeInHierarchy && !isDocumentAcquired)
		{
			isDocumentAcquired = true;
			missionMonitor.missionStatString = statusString1;
			missionMonitor.enableExtractionPoint ();
			StartCoroutine(DisableMissionStat(6f));
		}
		
		if (!techPoint500.activeInHierarchy && !isTechPoint500Acquired)
		{
			isTechPoint500Acquired = true;
			// Credits techPointValue once: 500 on a first run or 100 on a replay.
			GameDataScript.creditTechPoints(techPointValue);
		}

	}

	
	/// <summary>
	/// Waits delay seconds of scaled time, then empties the status text.
	/// </summary>
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = string.Empty;
	}
	
	/// <summary>
	/// Unlocks Mission_4 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_4");
	}
	
}
