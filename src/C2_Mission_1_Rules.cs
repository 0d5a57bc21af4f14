/*
 * Runs the defectors rescue mission. Start hides the extraction point and passes the scoring
 * values to the MissionMonitor. Each frame, Update first checks for failure: if any of the three
 * civilian Transforms has been destroyed, it shows a failure message and stops. It then flags
 * success when all three civilians stand within 4 units of civilianDestination. Otherwise it plays
 * chase music once the player has been seen, and it opens the extraction point once
 * AgentNavMeshScript.civilianSeenCount reaches 3.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_1_Rules : MonoBehaviour {
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	public Transform civilian1;
	public Transform civilian2;
	public Transform civilian3;
	public Transform civilianDestination;
	public GameObject destinationPoint;


	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	
	private MissionMonitor missMonitor;

	private string chapterString = "Chapter2";
	private string missionString = "Mission_1";

	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 1300;
	private int numOfEnemies = 5;
	private int numOfCivilians = 3;

	public static string panelString = "Mission 1\nDefectors";
	public static string descriptionStringMain = "Mission 1 - Defectors\n\n     Some engineers have defected the enemy. They are currently being held prisoner in one of their forward base. Sneak in and rescue these defectors. We give them protection, they give us information.\n\n\n\n";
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

		// Extraction stays closed until the civilian condition further down in Update opens it.
		missionMonitor.disableExtractionPoint();

		missionMonitor.missionDescriptionString = C2_Mission_1_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.04f; 
	}

	void Update () {
		// mission failed. no civilian
		if(civilian1 == null || civilian2 == null || civilian3 == null){
			missionMonitor.missionStatString = "Defectors died\nMission failed";
			return;
		}


		if(civilian1 != null && civilian2 != null && civilian3 != null){
			float distPrisoner1 = Vector3.Distance(civilian1.position, civilianDestination.position);
			float distPrisoner2 = Vector3.Distance(civilian2.position, civilianDestination.position);
			float distPrisoner3 = Vector3.Distance(civilian3.position, civilianDestination.position);
			// All three must be in range at once. For example, distances 3.5, 2.0 and 4.1 do not
			// count, because the third is over 4.0.
			if( distPrisoner1 <= 4.0  && distPrisoner2 <= 4.0 && distPrisoner3 <= 4.0 ) {
				ExtractionPointScript.isExtracted = true;
				return;
			}
		}

		if( AgentNavMeshScript.playerSeenCount > 0 && ExtractionPointScript.isExtracted == false ) {
			gameMusic.setChaseMusic();
		}

		// This is called on every frame while the count is 3 or more and the flag is false,
		// because no one-shot flag guards it.
		if( AgentNavMeshScript.civilianSeenCount >= 3 && ExtractionPointScript.isExtracted == false ) {
			missionMonitor.enableExtractionPoint();
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so a slowed timeScale stretches the wait before normal
	/// speed returns.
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
	/// Unlocks Chapter2 Mission_2.
	/// </summary>
	public void MsgUnlockNextStage(int value) {
		// C2_Mission_2
		GameDataScript.setUnlockMission("Chapter2", "Mission_2");
	}
}
