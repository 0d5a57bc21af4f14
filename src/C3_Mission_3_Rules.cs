/*
 * Completes a demolition mission when either boulder trigger has dropped to a height of 1.2 or
 * below. After that, it keeps the extraction point open only while the player is not being
 * pursued. Start configures the MissionMonitor and fog, and Update re-sets the status, extraction
 * state and music every frame.
 */
using UnityEngine;
using System.Collections;

public class C3_Mission_3_Rules : MonoBehaviour
{
	public static string panelString = "Mission 3\nRoad Block";

	public static string descriptionStringMain ="Mission 3 - Road Block\n\n" +
			"     Block this road to delay enemy military operations for a few days. " +
			"Use TNT and break part of a cliff. Carry out the mission then proceed to " +
			"the extraction.\n\n\n\n";
			
	public static string descriptionString = descriptionStringMain +
		"Difficulty: * * * * \n";

	private string chapterString = "Chapter3";
	private string missionString = "Mission_3";

	private string statusString1 = "Mission Complete!\nGo back for extraction.";

	//mission objectives
	public GameObject triggerBoulder1;
	public GameObject triggerBoulder2;

	//mission parameters
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private float timeSecBonusLimit = 120.0f;
	private int timeBonusTP = 1000;
	private int numOfEnemies = 3;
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

		RenderSettings.fogDensity = 0.02f;

	}
	// Update is called once per frame
	void Update ()
	{

	
		// Example: a boulder resting at y 1.15 passes the test. It keeps passing on later frames,
		// so the complete state is reapplied every frame.
		if(triggerBoulder1.transform.position.y<=1.2 || triggerBoulder2.transform.position.y<=1.2)
		{
			
			
			missionMonitor.missionStatString = statusString1;
			// The point is enabled first, then switched off again in the same frame if a pursuit
			// is on and the extraction flag is not set.
			missionMonitor.enableExtractionPoint ();
			if(LifeScript.isPlayerOnPursuit && ! ExtractionPointScript.isExtracted)
			{
				missionMonitor.disableExtractionPoint ();

			}
			else
			{
				missionMonitor.enableExtractionPoint();
			}
		}

	

		// Music follows the pursuit state both ways. It returns to the normal track when the
		// pursuit ends or once the extraction flag is set.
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
		GameDataScript.setUnlockMission ("Chapter3", "Mission_4");
	}
}
