/*
 * Runs a roadside ambush mission in which two decoy trucks and one target truck are sent along
 * paths on a timer. Awake caches each truck's AI_Car and the target's PathDriver, and Start
 * configures the MissionMonitor. Update tests the fail and success conditions in a fixed order,
 * then calls TrucksCue to launch trucks by elapsed mission time. A decoy truck with enemySensed
 * set, or a dead target truck, fails the mission. The target sensing an enemy after at least two
 * enemies are down sets the extraction flag.
 */
using UnityEngine;
using System.Collections;

public class C3_Mission_2_Rules : MonoBehaviour
{
	public static string panelString = "Mission 2\nWaiting Game";

	public static string descriptionStringMain = "Mission 2 - Waiting Game\n\n" +
		"     Hide beside the road and stop a military truck carrying machine parts " +
			"which contains information about an Advance Technology facility. Be certain " +
			"it's the right truck or enemy will get alarmed and get away.\n\n\n\n";
	public static string descriptionString = descriptionStringMain +
		"Difficulty: * * * * \n";

	private string chapterString = "Chapter3";
	private string missionString = "Mission_2";

	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";


	//mission objectives
	public GameObject dummyTruck1;
	public GameObject dummyTruck2;
	public GameObject targetTruck;

	public WhiteCat.Path pathR;
	public WhiteCat.Path pathL;
	private WhiteCat.PathDriver targetTruckDriver;

	//mission parameters
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1300;
	private int numOfEnemies = 6;
	private int numOfMonsters = 0;
	private int numOfCivilians = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	//gameObject
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private AI_Car dummyTruck1AI;
	private AI_Car dummyTruck2AI;
	private AI_Car targetTruckAI;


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

		targetTruckDriver = targetTruck.GetComponent<WhiteCat.PathDriver> ();
		dummyTruck1AI = dummyTruck1.GetComponent<AI_Car> ();
		dummyTruck2AI = dummyTruck2.GetComponent<AI_Car> ();
		targetTruckAI = targetTruck.GetComponent<AI_Car> ();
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

		//do mission objectives check here
		if(dummyTruck1AI.enemySensed)
		{
			// Each failure branch returns at once. The later checks and TrucksCue stop running, so
			// no further trucks are launched after a failure.
			missionMonitor.missionStatString = "Wrong Truck\nMission Failed!";
			return;
		}

		if(dummyTruck2AI.enemySensed)
		{
			missionMonitor.missionStatString = "Wrong Truck\nMission Failed!";
			return;
		}

		if(targetTruckAI.isDead)
		{
			missionMonitor.missionStatString = "You destroyed the truck\nMission Failed!";
			return;
		}
	

		// Example: one enemy dead and one sleeping gives 1 + 1 = 2. That meets the threshold as
		// soon as the target truck has enemySensed set.
		if (targetTruckAI.enemySensed && LifeScript.enemyDeadCount + LifeScript.enemySleepingCount >= 2)
		{
			ExtractionPointScript.isExtracted = true;
			return;
		}
		// No return follows this check. The got-away message is rewritten each frame past location
		// 334 while music and truck cues keep running.
		if (targetTruckDriver.location >= 334.0f)
		{
			missionMonitor.missionStatString = statusString2;
		}

		if(AgentNavMeshScript.playerSeenCount >= 1 && !ExtractionPointScript.isExtracted)
		{
			gameMusic.setChaseMusic();

		}

		TrucksCue ();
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
		GameDataScript.setUnlockMission ("Chapter3", "Mission_3");
	}

	//trucks cue
	private void TrucksCue()
	{
		// Each launch has a one-second window plus an activeInHierarchy test. A truck is therefore
		// started on the first frame inside its window and not on every frame of it.
		float clockTime = missionMonitor.elapsedTime;


		//start 1st truck
		if(clockTime>=13.0f && clockTime<=14.0f && !dummyTruck1.activeInHierarchy)
		{
			enableTruck (dummyTruck1,pathR, 0);
		}

		//start 2nd truck
		if(clockTime>=62.0f && clockTime<=63.0f && !dummyTruck2.activeInHierarchy)
		{
			enableTruck (dummyTruck2, pathR, 0.0f);
		}
		//start return trucks

		if(clockTime>=60.0f && clockTime<=61.0f && !dummyTruck1.activeInHierarchy)
		{
			// If the first decoy has been deactivated by the 60 to 61 window, it is reused for a
			// return run on pathL from location 0. If it is still active, it is left alone.
			enableTruck (dummyTruck1, pathL, 0);
		}
			
		//start target truck
		if(clockTime>=80.0f && clockTime<=81.0f && !targetTruck.activeInHierarchy)
		{
			// The target truck is launched last, after both decoys, on pathR.
			enableTruck (targetTruck, pathR, 0.0f);
		}

	}

	/// <summary>
	/// Activates the truck and resets its driver's location and path before setting isRunning. A
	/// reused truck therefore starts over at the given point of the new path.
	/// </summary>
	private void enableTruck(GameObject truck, WhiteCat.Path path, float location)
	{
		truck.SetActive(true);

		AI_Car truckAI = truck.GetComponent<AI_Car> ();
		truckAI.gameObject.SetActive (true);
		truckAI.carDriver.location = location;
		truckAI.carDriver.path = path;
		truckAI.isRunning = true;


	}
}
