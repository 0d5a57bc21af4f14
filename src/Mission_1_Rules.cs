/*
 * Runs the first mission's rules. Awake records the current chapter and mission, and on a replay
 * of a cleared mission it activates one extra enemy. Start enables the extraction point from the
 * outset and sends the counts to the MissionMonitor. Each frame, being seen disables extraction
 * and switches to chase music. Once every counted enemy is asleep or dead, the code clears the
 * status, restores normal music, resets the shared seen count and enables extraction again.
 */
using UnityEngine;

public class Mission_1_Rules : MonoBehaviour
{

	private string chapterString = "Chapter1";
	private string missionString = "Mission_1";
	public static string panelString = "Mission 01\nPass Through";
	public static string descriptionStringMain = "Mission 01 - Pass Through\n\n     Infiltrate an enemy camp. This area is the shortest way so we can go through other outposts. Initial report say that there are 2 armed enemy on patrol.\n\n";

	public static string descriptionString = descriptionStringMain + "Difficulty: * * \n";
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private int numOfExtraEnemies;
	public GameObject extraEnemy1;
	public GameObject extraEnemy2;
	private int numOfEnemies = 2;
	
	private float timeSecBonusLimit = 200f;
	private int timeBonusTP = 200;


	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		// On a replay numOfEnemies becomes 3, and Start passes that value on because Awake runs
		// first.
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
			extraEnemy1.SetActive (true);
			numOfEnemies++;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Get the Mission Monitor and disable some feature
		missionMonitor = gameObject.GetComponent<MissionMonitor> ();
		// Get the MusicScript from MusicManager
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();
		
		// Enable the Extraction Point
		missionMonitor.enableExtractionPoint ();
		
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
			missionMonitor.disableExtractionPoint ();
		}
		
		// Exact equality: with 2 enemies, one asleep and one dead gives 1 + 1 == 2; any other
		// total leaves extraction as the chase check last set it.
		if (LifeScript.enemySleepingCount + LifeScript.enemyDeadCount == numOfEnemies)
		{
			
			missionMonitor.missionStatString = string.Empty;
			gameMusic.setGameMusic (gameMusic.gameNormal);

			// Resetting the static seen count stops the chase check at the top of Update from
			// disabling extraction again on the next frame.
			AgentNavMeshScript.playerSeenCount = 0;
			missionMonitor.enableExtractionPoint ();
			
		}
	}



	/// <summary>
	/// Unlocks Mission_2 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_2");
	}
	
}
