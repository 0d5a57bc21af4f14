/*
 * Runs the mission to rescue a captive woman. Start hides the extraction point and passes the
 * scoring values to the MissionMonitor. Each frame, Update checks in a fixed order. If the
 * civilian is destroyed, it shows failure and keeps extraction closed. If she is within 4 units of
 * extractionArea, it marks success. It plays chase music while the player is seen. When prisonDoor
 * has been destroyed, it does a one-time step: it opens extraction, shows a message for 9 seconds,
 * and resets the shared civilian-seen counter.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_3_Rules : MonoBehaviour {
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	public Transform civilianRescue;
	public Transform extractionArea;
	public GameObject prisonDoor;

	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	
	private MissionMonitor missMonitor;

	private string chapterString = "Chapter2";
	private string missionString = "Mission_3";

	private string statusString1 = "Get to the extraction point to complete the mission.";

	private string statusString2 = "Target civilian have died. Mission failed.";

	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 1600;	
	private int numOfEnemies = 4;
	private int numOfCivilians = 3;

	/// <summary>
	/// This flag guards the one-time step for the destroyed prison door.
	/// </summary>
	private bool isObjectiveDone= false;

	public static string panelString = "Mission 3\nGrafenwohr";
	public static string descriptionStringMain = "Mission 3 - Grafenwohr\n\n     This is a special training area for the Panzer operators. Rescue a woman being held captive inside one of the soldier quarters. She once belonged to an elite Panzer squadron now a defector. \n\n\n\n";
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

		missionMonitor.disableExtractionPoint();
		
		missionMonitor.missionDescriptionString = C2_Mission_3_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.04f; 
	}

	void Update () {
		// fail
		// mission failed. no civilian
		if(civilianRescue == null){
			// Because the method returns here, the failure message and the closed extraction point
			// are reapplied on every later frame; none of the checks below run.
			missionMonitor.missionStatString = statusString2;// "Target civilian have died. Mission failed.";
			missionMonitor.disableExtractionPoint();
			return;
		}

		// win
		// exit
		if(civilianRescue != null){
			float distPrisoner1 = Vector3.Distance(civilianRescue.position, extractionArea.position);

			// The rescue check comes before the door check, so a civilian already within 4 units
			// wins even if the door step has not run.
			if( distPrisoner1 <= 4.0 ) {
				ExtractionPointScript.isExtracted = true;
				return;
			}
		}

		// check opponent seen display chase music
		if( AgentNavMeshScript.playerSeenCount > 0 && ExtractionPointScript.isExtracted == false ) {
			gameMusic.setChaseMusic();
		}


		// Unity treats a destroyed door as null; the flag keeps the extraction, message and
		// counter reset from repeating.
		if(prisonDoor == null && isObjectiveDone == false) {

			missionMonitor.enableExtractionPoint();
			missionMonitor.missionStatString = statusString1;
			StartCoroutine(DisableMissionStat(9f));
	
			// This clears the shared static counter on AgentNavMeshScript once, when the door
			// opens.
			AgentNavMeshScript.civilianSeenCount = 0;
			isObjectiveDone = true;
		}

	}

	/// <summary>
	/// Waits in scaled time, then restores normal speed.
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
	/// Unlocks Chapter2 Mission_4.
	/// </summary>
	public void MsgUnlockNextStage(int value) {
		// C2_Mission_4
		GameDataScript.setUnlockMission("Chapter2", "Mission_4");
	}
}
