/*
 * Runs a tank-battle mission that is won when a specific enemy tank is dead and enough enemies are
 * down. Awake writes the chapter and mission into GameDataScript's static fields and finds scene
 * objects by name. Start configures the MissionMonitor on this GameObject, hides the extraction
 * point and sets the fog. Each frame, Update checks the win condition first and sets
 * ExtractionPointScript.isExtracted when it is met. Otherwise, chase music is triggered either by
 * the allied tank agent being in alert pursuit or by the player having been seen.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_17_Rules : MonoBehaviour {

	/// <summary>
	/// Only its isDead flag is read, as half of the win condition.
	/// </summary>
	public LifeScript panzer4Tank;
	public LifeScript shermanTank;
	/// <summary>
	/// The allied tank's agent. Its isOnAlertPursuit flag alone can start the chase music.
	/// </summary>
	public TankAgentScript shermanAgent;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	//Game State.
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;

	//Mission Status
	private string chapterString = "Chapter2";
	private string missionString = "Mission_17";
	public static string panelString = "Mission 17\nSherman vs Panzer";
	public static string descriptionStringMain = "Mission 17 - Sherman vs Panzer\n\n" + "     " + "Fight alongside one of our Sherman tank and Eliminate the Panzer IV. The Sherman M4 tank is no match for the newer Panzer IV tank. Use everything you got to outsmart the enemy and secure a victory."  + "\n\n" + "     " + ""  + "\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	private string statusString1 = "Get to the extraction point to complete the mission.";

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 240;
	private int timeBonusTP = 8300;			//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	/// <summary>
	/// The threshold compared with LifeScript's dead plus sleeping counters in Update.
	/// </summary>
	private int numOfEnemies = 5;
	private int numOfCivilians = 2;

	void Awake(){


		//Identify Chapter and Mission.
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;


		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find ("MainPlayer").GetComponent<RpgCharachterScript> ();
		missMonitor = GameObject.Find ("MissionMonitor").GetComponent<MissionMonitor> ();
			
	}
	
	// Use this for initialization
	void Start () {

		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();

		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();

		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;

		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;

		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		// Uses thinner fog than the other missions shown here.
		RenderSettings.fogDensity = 0.025f;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Both parts must hold. For example, with the Panzer dead but 3 dead plus 1 sleeping
		// enemies, the total of 4 is under 5, so play continues. The mission completes once that
		// total reaches 5.
		if (panzer4Tank.isDead && LifeScript.enemyDeadCount+LifeScript.enemySleepingCount >= numOfEnemies) {
			ExtractionPointScript.isExtracted = true;
			return;
		}

		// This allows chase music even when no agent has seen the player. If both conditions hold,
		// setChaseMusic is called twice in the same frame.
		if (shermanAgent.isOnAlertPursuit && !ExtractionPointScript.isExtracted) {
			gameMusic.setChaseMusic ();
		}
		
		//Scan to see if the player is seen.
		if(AgentNavMeshScript.playerSeenCount >=1 && !ExtractionPointScript.isExtracted){
			gameMusic.setChaseMusic();
		}
	}

	//Slow Motion return time.
	IEnumerator SlowMotionReturn(float sec)
	{	
		// Waits in scaled time, then resets Time.timeScale to 1.
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay)
	{	
		yield return new WaitForSeconds(delay);
		// Clears the status line with two spaces after the delay.
		missionMonitor.missionStatString = "  ";
	}


	public void MsgUnlockNextStage(int value){
		// Unlocks Mission_18 in Chapter2 regardless of value.
		GameDataScript.setUnlockMission (chapterString,"Mission_18");
	}

}
