/*
 * Runs a hunt for a single beast. Start configures the MissionMonitor with one monster and a
 * closed extraction point. Update sets the extraction flag as soon as the beast's object is
 * destroyed. Until then, it switches to chase music once the beast has seen the player.
 */
using UnityEngine;
using System.Collections;

public class C3_Mission_7_Rules : MonoBehaviour
{
	public static string panelString = "Mission 7\nWild Hunt";

	public static string descriptionStringMain = "Mission 7 - Wild Hunt\n\n" +
		"     It appears that you have been followed. Find a way to lure him out and get a clear shot or use explosives. " +
			"There are some abandoned gas tanks just ahead, use it.\n\n\n\n";
	public static string descriptionString = descriptionStringMain +
		"Difficulty: * * * * \n";

	private string chapterString = "Chapter3";
	private string missionString = "Mission_7";

	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";

	//mission objectives
	public GameObject pantherBeast;

	//mission parameters
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private float timeSecBonusLimit = 120.0f;
	private int timeBonusTP = 1600;
	private int numOfEnemies = 0;
	private int numOfMonsters = 1;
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

		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

	}
	// Update is called once per frame
	void Update ()
	{

		//last enemy should be dead
		if(pantherBeast == null)
		{
			
			// A destroyed GameObject compares equal to null, so destroying the beast sets the
			// flag. The return then skips the music check on every later frame.
			ExtractionPointScript.isExtracted=true;
			return;
		}

		// Only BigCatAgentScript's sighting count is read here, so sightings by other agent types
		// do not start the chase music.
		if(BigCatAgentScript.playerSeenCount >=1 && !ExtractionPointScript.isExtracted)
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
		GameDataScript.setUnlockMission ("Chapter3", "Mission_8");
	}
	private void LateUpdate()
	{
	}
}
