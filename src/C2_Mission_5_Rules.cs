/*
 * Runs the supply train sabotage mission. Start hides the extraction point and passes the scoring
 * values to the MissionMonitor. Each frame, Update first checks for failure: a train within 2
 * units of trainDestination shows a failure message and keeps extraction closed. Otherwise, a
 * stopped engine marks success through the shared ExtractionPointScript.isExtracted flag. Chase
 * music plays while the player has been seen and the extraction flag is false.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_5_Rules : MonoBehaviour {
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	public Transform train;
	public Transform trainDestination;
	public TrainEngineScript trainEngine;

	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	
	private MissionMonitor missMonitor;

	private string chapterString = "Chapter2";
	private string missionString = "Mission_5";

	private string statusString1 = "The supply train got away. \n Mission failed.";

	/// <summary>
	/// The time bonus window here is 90 seconds, shorter than the 180 seconds used in most other
	/// missions in this chapter.
	/// </summary>
	private float timeSecBonusLimit = 90;
	private int timeBonusTP = 1600;	
	private int numOfEnemies = 4;
	private int numOfCivilians = 3;

	public static string panelString = "Mission 5\nSupply Train";
	public static string descriptionStringMain = "Mission 5 - Supply Train\n\n     They are is still pushing the Panzer Division into battle despite the assassination. We need to destroy their diesel fuel supply. Equip a bomb and use it to derail the approaching supply train.\n\n\n\n";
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

		// Extraction never opens in the code shown; success comes only from the engine stopping.
		missionMonitor.disableExtractionPoint();

		missionMonitor.missionDescriptionString = C2_Mission_5_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.04f; 
	}

	void Update () {
		// The failure check applies only until success is flagged, so a train that keeps drifting
		// after the win cannot undo it.
		if( ExtractionPointScript.isExtracted == false ) {
			float engineDistFromChecker = Vector3.Distance(train.position, trainDestination.position);
			// For example, at 1.8 units the mission fails, and the return repeats the failure on
			// each frame while the train stays that close.
			if(engineDistFromChecker <= 2.0) {
				missionMonitor.missionStatString = statusString1;
				missionMonitor.disableExtractionPoint();
				return;
			}
		}

		// This runs only when the failure branch did not return, so an engine that stops within 2
		// units of the destination still counts as failure.
		if(trainEngine.isRunning == false) {
			ExtractionPointScript.isExtracted = true;
		}
		
		if( AgentNavMeshScript.playerSeenCount > 0 && ExtractionPointScript.isExtracted == false ) {
			gameMusic.setChaseMusic();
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
	/// Unlocks Chapter2 Mission_6.
	/// </summary>
	public void MsgUnlockNextStage(int value) {
		// C2_Mission_6
		GameDataScript.setUnlockMission("Chapter2", "Mission_6");
	}
}
