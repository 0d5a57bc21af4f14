/*
 * Runs the assassination mission. Start hides the extraction point and passes the scoring values
 * to the MissionMonitor. Each frame, Update waits for the target Transform to be destroyed. The
 * first frame that happens, it shows a completion message for 8 seconds and opens extraction.
 * Chase music plays while the player has been seen and the extraction flag is false.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_4_Rules : MonoBehaviour {
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	/// <summary>
	/// The objective is complete when this reference reads as null, which in Unity means the target
	/// object has been destroyed.
	/// </summary>
	public Transform targetAssainate;

	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	
	private MissionMonitor missMonitor;

	/// <summary>
	/// This flag keeps the assassination step to a single run.
	/// </summary>
	private bool isAssassinated = false;

	private string chapterString = "Chapter2";
	private string missionString = "Mission_4";

	private string statusString1 = "Assasination Complete.\nGet to the extraction point to complete the mission.";

	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 3300;	
	private int numOfEnemies = 8;

	public static string panelString = "Mission 4\nThe Panzer Division";
	public static string descriptionStringMain = "Mission 4 - The Panzer Division\n\n     The enemy is organizing a huge army of Tank Squads that could potentially lead them to victory. Assassinate the Commanding Officer in charge of this project. He’s expected to be inside Hangar 2 at noon.\n\n\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n";

	void Awake () {
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();

		missMonitor = GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0){
		}
	}

	void Start () {
		missionMonitor = gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();

		// Extraction stays closed until the target is destroyed.
		missionMonitor.disableExtractionPoint();

		missionMonitor.missionDescriptionString = C2_Mission_4_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.04f; 
	}

	void Update () {
		// The target becomes null once destroyed. isAssassinated stops the message and coroutine
		// from restarting every frame, and the return skips chase music for that one frame only.
		if(targetAssainate == null && isAssassinated == false) {
			missionMonitor.missionStatString = statusString1;
			StartCoroutine(DisableMissionStat(8f));
			// Extraction opens only after the kill, so the player cannot leave early.
			missionMonitor.enableExtractionPoint();
			isAssassinated = true;
			return;
		}

		// Chase music starts only while the extraction flag is still false.
		if( AgentNavMeshScript.playerSeenCount > 0 && ExtractionPointScript.isExtracted == false ) {
			gameMusic.setChaseMusic();
		}
	}

	/// <summary>
	/// Waits in scaled time, then restores normal game speed.
	/// </summary>
	IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// After the delay, the status text is replaced with two spaces.
	/// </summary>
	IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	/// <summary>
	/// Unlocks Chapter2 Mission_5.
	/// </summary>
	public void MsgUnlockNextStage(int value) {
		// C2_Mission_5
		GameDataScript.setUnlockMission("Chapter2", "Mission_5");
	}
}
