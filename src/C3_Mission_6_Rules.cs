/*
 * Runs a traversal mission with no objective checks of its own. Start configures the
 * MissionMonitor with zero enemies and opens the extraction point straight away. Update only
 * switches to chase music once an agent has seen the player and the extraction flag is not set.
 */
using UnityEngine;
using System.Collections;

public class C3_Mission_6_Rules : MonoBehaviour
{
	public static string panelString = "Mission 6\nLost in Tundra";

	public static string descriptionStringMain = "Mission 6 - Lost in Tundra\n\n" +
		"     This area was made to trap trespassers and wild animals. We have no choice " +
			"as this is the shortest route. Avoid traps and hostiles and get to the other side. " +
			"\n\n\n\n";
	public static string descriptionString = descriptionStringMain +
		"Difficulty: * * * * \n";

	private string chapterString = "Chapter3";
	private string missionString = "Mission_6";

	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";

	//mission parameters
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1000;
	private int numOfEnemies = 0;
	private int numOfMonsters = 0;
	private int numOfCivilians = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	//gameObject
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;


	private void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		mainPlayerChar = GameObject.Find ("MainPlayer").GetComponent<RpgCharachterScript> ();

		missMonitor = GameObject.Find ("MissionMonitor").GetComponent<MissionMonitor> ();

		if(GameDataScript.getMissionClearTime(chapterString,missionString) > 0)
		{

		}
	}
	// Use this for initialization
	void Start ()
	{
		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();

		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript>();

		// The extraction point is enabled from the start, since nothing in this class opens it
		// later.
		missionMonitor.enableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

	}
	// Update is called once per frame
	void Update ()
	{
		// This class never calls setGameMusic, so it does not restore the normal track itself
		// after a sighting.
		if(AgentNavMeshScript.playerSeenCount >=1 && !ExtractionPointScript.isExtracted)
		{
			gameMusic.setChaseMusic();

		}

	}
	/// <summary>
	/// The wait is in scaled time, so a slowed timeScale stretches it in real seconds.
	/// </summary>
	IEnumerator SlowMotionReturn(float sec)
	{
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1.0f;
	}

	IEnumerator DisableMissionStat(float delay)
	{

		yield return new WaitForSeconds(delay);

		missionMonitor.missionStatString = "  ";
	}


	/// <summary>
	/// The value argument is not read, so the unlocked mission is fixed.
	/// </summary>
	public void MsgUnlockNextStage(int value)
	{
		//Do stuffs on next Mission here ex. unlock on list
		GameDataScript.setUnlockMission ("Chapter3", "Mission_7");
	}
	private void LateUpdate()
	{
	}
}
