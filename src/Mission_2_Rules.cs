/*
 * Runs a clear-all-guards mission. Awake records the current chapter and mission, and on a replay
 * of a cleared mission it activates two extra enemies. Start keeps extraction disabled and sends
 * the counts to the MissionMonitor. Each frame, being seen sets the status text and chase music,
 * and once enough enemies are asleep or dead the extraction flag is set directly.
 */
using UnityEngine;

public class Mission_2_Rules : MonoBehaviour
{

	private string chapterString = "Chapter1";
	private string missionString = "Mission_2";
	public static string panelString = "Mission 02\n Lookout Base";
	public static string descriptionStringMain = "Mission 02 -  Lookout Base\n\n     A small lookout base poses a threat to our incoming supply plane. Neutralize all enemies on patrol. Initial report shows 4 heavily armed guards, proceed with caution. Use MK22 Tranquilizer to conserve ammo.\n\n";
	
	public static string descriptionString = descriptionStringMain + "Difficulty: * * *\n";
	private int numOfExtraEnemies;
	public GameObject extraEnemy1;
	public GameObject extraEnemy2;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private string statusString1 = "";
	
	private float timeSecBonusLimit = 200f;
	private int timeBonusTP = 300;
	public Material nightSky;
	public Material daySky;
	private int numOfEnemies = 4;

	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
			extraEnemy1.SetActive (true);
			extraEnemy2.SetActive(true);
			// A replay counts 4 + 2 = 6 enemies, and Start sends this value on because Awake runs
			// first.
			numOfEnemies += 2;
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
			// statusString1 is empty, so this clears any status text while the player is seen.
			missionMonitor.missionStatString = statusString1;
			gameMusic.setChaseMusic();
		}
		
		// Uses >= rather than equality, so any total at or above the count completes: on a replay,
		// 4 asleep plus 2 dead gives 6 >= 6 and sets the flag.
		if (LifeScript.enemySleepingCount + LifeScript.enemyDeadCount >= numOfEnemies)
		{
			ExtractionPointScript.isExtracted = true;
			
		}
	}

	
	/// <summary>
	/// Unlocks Mission_3 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_3");
	}
	
}
