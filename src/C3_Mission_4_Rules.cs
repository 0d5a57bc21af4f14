/*
 * Handles an interception mission built around one CollectibleObject. Update first fails the
 * mission when that object reports isProcurementFail. Otherwise it treats the object becoming
 * inactive as success and opens the extraction point unless a pursuit is on. Music switches
 * between the chase and normal tracks from the same pursuit state.
 */
using UnityEngine;
using System.Collections;


public class C3_Mission_4_Rules : MonoBehaviour
{
	public static string panelString = "Mission 4\nSilent Hill";

	public static string descriptionStringMain = "Mission 4 - Silent Hill\n\n" +
		"     A communications tower relay have been located uphill. " +
			"Get inside and intercept an incoming message arriving at exactly 1 min and 40sec. " +
			"Be sure you are besides the tower before the message arrives, you only have 10sec to do it.\n\n\n\n";
	public static string descriptionString = descriptionStringMain +
		"Difficulty: * * * * \n";

	private string chapterString = "Chapter3";
	private string missionString = "Mission_4";

	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";

	//mission objectives
	public CollectibleObject transmissionObject;

	//mission parameters
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1500;
	private int numOfEnemies = 4;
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

		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		// The fog here is denser than the 0.02 used in Missions 3 and 20.
		RenderSettings.fogDensity = 0.04f;


	}
	// Update is called once per frame
	void Update ()
	{
		//check for mission objective


		if(transmissionObject != null && transmissionObject.isProcurementFail == true)
		{
			// The fail check comes first and returns, so a failed procurement overrides the
			// success branch below even when the object is also inactive.
			missionMonitor.missionStatString = "Message transmitted,\nMission Fail!";
			return;
		}
		// Success is read from the object's active state, not from a flag. The extraction point is
		// re-decided every frame: closed during a pursuit and reopened when it ends.
		if(!transmissionObject.gameObject.activeInHierarchy)
		{
			
				missionMonitor.missionStatString = "You got the message,\nGo back for extraction.";
				if(LifeScript.isPlayerOnPursuit)
				{
					missionMonitor.disableExtractionPoint ();
				
				}
				else
				{
					missionMonitor.enableExtractionPoint();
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
		GameDataScript.setUnlockMission ("Chapter3", "Mission_5");
	}
	private void LateUpdate()
	{
	}
}
