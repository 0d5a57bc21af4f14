/*
 * Runs the rules for a mission that is won by destroying one scene object. Awake writes the
 * chapter and mission names into GameDataScript's static fields and looks up scene objects by
 * name. Start configures the MissionMonitor on this same GameObject with the description, time
 * bonus and enemy counts, then hides the extraction point. Each frame, Update checks the target:
 * once it is gone, the status text is shown and extraction is opened. Until then, chase music
 * plays while any agent has seen the player and no extraction has happened.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_11_Rules : MonoBehaviour {

	/// <summary>
	/// Assigned in the Inspector. Update treats null, which includes a destroyed Unity object, as
	/// the mission goal being met.
	/// </summary>
	public GameObject eniacComputer;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	//Game State.
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;

	//Mission Status
	private string chapterString = "Chapter2";
	private string missionString = "Mission_11";
	public static string panelString = "Mission 11\nENIAC";
	public static string descriptionStringMain = "Mission 11 - ENIAC\n\n" + "     " + "Electronic Numerical Integrator And Computer, an advanced supercomputer that's accelerating the enemy’s high tech weapons design. Destroy this computer inside the Mecha TechBase. Security have been fortified after your last infiltration, be careful."  + "\n\n      \n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	private string statusString1 = "ENIAC is destroyed, go back to complete the mission.";

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 240;
	private int timeBonusTP = 4300;			//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	private int numOfEnemies = 6;
	private int numOfCivilians = 2;

	void Awake(){


		//Identify Chapter and Mission.
		GameDataScript.selectedChapterString = chapterString;
		// Written in Awake so the selection is already set before any script's Start runs in this
		// scene.
		GameDataScript.selectedMissionString = missionString;


		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find ("MainPlayer").GetComponent<RpgCharachterScript> ();
		missMonitor = GameObject.Find ("MissionMonitor").GetComponent<MissionMonitor> ();
			
	}
	
	// Use this for initialization
	void Start () {

		// Start and Update use this component from the same GameObject, not the one found by name
		// in Awake.
		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();

		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();

		// Hidden at the start. Update re-enables it only after ENIAC is destroyed, so the player
		// cannot extract early.
		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;

		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;

		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.03f;
	}
	
	// Update is called once per frame
	void Update () {

		// Once the computer is gone, this branch runs every frame and reapplies the status and
		// extraction point. The early return also keeps the chase-music check from running.
		if (eniacComputer == null) {
			missionMonitor.missionStatString = statusString1;
			missionMonitor.enableExtractionPoint();
			return;
		}

		//Scan to see if the player is seen.
		if(AgentNavMeshScript.playerSeenCount >=1 && !ExtractionPointScript.isExtracted){
			gameMusic.setChaseMusic();
		}
	}

	//Slow Motion return time.
	IEnumerator SlowMotionReturn(float sec)
	{	
		// WaitForSeconds counts scaled time, so with timeScale at 0.5 a sec of 2 lasts about 4
		// real seconds before the scale is reset to 1.
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay)
	{	
		yield return new WaitForSeconds(delay);
		// Uses two spaces rather than an empty string to blank the status text after the delay.
		missionMonitor.missionStatString = "  ";
	}

	public void MsgUnlockNextStage(int value){
		// Whatever value is passed, this unlocks Mission_12 in the same chapter.
		GameDataScript.setUnlockMission (chapterString,"Mission_12");
	}

}
