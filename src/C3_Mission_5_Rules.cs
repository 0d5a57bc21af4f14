/*
 * Runs a base-raid mission centred on one allied prisoner. Update fails the mission for as long as
 * the officer's object is gone. Once the SeenTrigger has fired, it shows the escort message and
 * opens the extraction point only when no pursuit is on. It sets the extraction flag when the
 * officer is brought near that point. Music follows the pursuit state.
 */
using UnityEngine;
using System.Collections;

public class C3_Mission_5_Rules : MonoBehaviour
{

	public static string panelString = "Mission 5\nThin Ice";

	public static string descriptionStringMain = "Mission 5 - Thin Ice\n\n" +
		"     A forward base was spotted on the center of a small lake which looked like an old factory. " +
			"Infiltrate the base, eliminate all hostiles and rescue any prisoners you find.\n\n\n\n";
	public static string descriptionString = descriptionStringMain +
		"Difficulty: * * * * \n";

	private string chapterString = "Chapter3";
	private string missionString = "Mission_5";

	private string statusString1 = "Mission Complete!";
	private string statusString2 = "Prisoner found.\n Take him back for interrogation.";
	private string statusString3 = "An important prisoner died.\n Mission Fail!";

	//mission objectives
	public GameObject alliedOfficer;
	public SeenTrigger seenPrisonerTrigger;

	//mission parameters
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1300;
	private int numOfEnemies = 5;
	private int numOfMonsters = 0;
	private int numOfCivilians = 1;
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

		//check for mission objective

		if(alliedOfficer == null)
		{
			// The officer check runs before the trigger check, so it still wins after the prisoner
			// was found. The trigger is disabled, and the return skips the music update.
			missionMonitor.missionStatString = statusString3;
			seenPrisonerTrigger.EnableTrigger(false);
			return;
		}
		if(seenPrisonerTrigger.isTriggered)
		{
			// This branch repeats every frame while isTriggered stays true, so the extraction
			// point tracks the pursuit state continuously.
			missionMonitor.missionStatString = statusString2;
			if(LifeScript.isPlayerOnPursuit)
			{
				missionMonitor.disableExtractionPoint ();
			}
			else
			{
				missionMonitor.enableExtractionPoint();
			}
			// The extraction point's collider is turned off on every frame of this branch, after
			// the enable or disable call above.
			missionMonitor.extractionPointObj.GetComponent<Collider>().enabled = false;
			// The officer must be within 5 units of the extraction point, with no pursuit on. For
			// example, standing 4.9 units away completes the mission.
			if(!LifeScript.isPlayerOnPursuit && (Vector3.Distance(missionMonitor.extractionPointObj.transform.position,alliedOfficer.transform.position))<=5)
			{
				ExtractionPointScript.isExtracted = true;
			}
		}


		if(LifeScript.isPlayerOnPursuit && !ExtractionPointScript.isExtracted)
		{
			gameMusic.setChaseMusic();

		}
		else
		{
			gameMusic.setGameMusic(gameMusic.gameNormal);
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
		GameDataScript.setUnlockMission ("Chapter3", "Mission_6");
	}
	private void LateUpdate()
	{
	}

}
