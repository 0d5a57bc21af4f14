/*
 * Runs the factory intel mission. Start hides the extraction point and passes the scoring values
 * to the MissionMonitor. Each frame, Update checks whether both document objects have become
 * inactive in the hierarchy. The first time that holds, it opens extraction, shows a message for 6
 * seconds and sets isDocumentAcquired so this happens only once. Chase music plays while the
 * player has been seen and the extraction flag is false.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_2_Rules : MonoBehaviour {
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	public GameObject document1;
	public GameObject document2;

	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	
	private MissionMonitor missMonitor;

	private string chapterString = "Chapter2";
	private string missionString = "Mission_2";

	private string statusString1 = "Intel acquired, get to the extraction point to complete the mission.";

	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 1400;
	private int numOfEnemies = 4;
	private int numOfCivilians = 4;

	public static string panelString = "Mission 2\nMachine Factory";
	public static string descriptionStringMain = "Mission 2 - Machine Factory\n\n     We got the location of a factory from the defectors. Infiltrate the base and gather any information you can find.\n\n\n\n";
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

		// Extraction stays closed until both documents are collected.
		missionMonitor.disableExtractionPoint();

		missionMonitor.missionDescriptionString = C2_Mission_2_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.04f; 
	}

	void Update () {
		// Both documents must be inactive at the same time; collecting only one has no effect.
		// isDocumentAcquired prevents the message and coroutine from starting again on every
		// frame.
		if(document1.activeInHierarchy == false && document2.activeInHierarchy == false && isDocumentAcquired == false ) {
			missionMonitor.enableExtractionPoint();
			missionMonitor.missionStatString = statusString1;
			// The message is cleared after 6 seconds of scaled time.
			StartCoroutine(DisableMissionStat(6f));
			isDocumentAcquired = true;
		}
		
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
	/// Unlocks Chapter2 Mission_3.
	/// </summary>
	public void MsgUnlockNextStage(int value) {
		// C2_Mission_3
		GameDataScript.setUnlockMission("Chapter2", "Mission_3");
	}
}
