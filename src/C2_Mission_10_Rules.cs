/*
 * Runs one train mission by checking three things every frame: whether the train engine has
 * reached its destination, whether the engine is derailed with enough enemies down, and whether a
 * civilian has died. It reports each result to the MissionMonitor as status text or to the shared
 * completion flag. Awake records this chapter and mission as the current selection. Start copies
 * the time-bonus and enemy targets into the monitor and turns off its extraction point. The
 * mission selection list reads the static panel and description strings.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_10_Rules : MonoBehaviour {
	public Transform trainDestination;
	public TrainEngineScript trainEngine;
	
	public GameObject document1;
	public GameObject document2;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;
	private bool isDocumentAcquired = false;
	
	//new added testing
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	
	private string chapterString = "Chapter2";
	private string missionString = "Mission_10";
	public static string panelString = "Mission 10\nPrototypes";
	public static string descriptionStringMain = "Mission 10 - Prototypes\n\n" +
		"     We have spotted a train carrying 2 tanks arriving at an enemy train station. " +
			"This could be the Panther prototypes, take control of the station and stop the train from leaving.\n\n      \n\n";
	/// <summary>
	/// Selection panels show this version, which carries the difficulty line, while Start hands the
	/// monitor only descriptionStringMain.
	/// </summary>
	public static string descriptionString = descriptionStringMain + 
		"Difficulty: * * * * \n";
	
	private string statusString1 = "Civilians have died.\n Mission failed.";
	private string statusString2 = "The train got away. \n Mission failed.";
	
	private MissionMonitor missMonitor;
	/// <summary>
	/// These are copied by value into the MissionMonitor in Start, so changing them afterwards does
	/// not reach the monitor.
	/// </summary>
	private float timeSecBonusLimit = 91.0f;
	private int timeBonusTP = 3300;
	/// <summary>
	/// Completion needs dead plus sleeping enemies to reach this count, for example 3 dead and 2
	/// sleeping make 5.
	/// </summary>
	private int numOfEnemies = 5;
	
	void Awake () {
		// set selection to this mission !!!! <-- Main to Game
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		// new for fading !!!
		this.mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		this.mainPlayerChar = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		this.missMonitor = GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
	}
	
	void Start () {
		// init
		missionMonitor = this.gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		
		// disable extraction
		missionMonitor.disableExtractionPoint();
		
		//Initial Global Value
		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
		
		//camera effect
		RenderSettings.fogDensity = 0.03f;
		
	}
	
	
	void Update () {
		
		// train has left !!
		if(ExtractionPointScript.isExtracted == false) {
			// While the mission is not yet complete, an engine within 2 units of the destination
			// fails the mission; once isExtracted is set, this check stops.
			float trainDistance = Vector3.Distance(trainEngine.transform.position, trainDestination.position);
			if(trainDistance <= 2) {
				missionMonitor.missionStatString = statusString2;
				// Returning here skips the completion and civilian checks for this frame, so the
				// train arriving wins over a derailment counted in the same frame.
				missionMonitor.disableExtractionPoint();
				// mission failed
				return;
			}
		}
		// if all enemies derailed. mission complete
		if(trainEngine.isDerailed && (LifeScript.enemyDeadCount + LifeScript.enemySleepingCount) >= numOfEnemies) {
			// Completion is signalled only through this shared static flag, which also turns off
			// the train check and the chase music on later frames.
			ExtractionPointScript.isExtracted = true;
			return;
		}
		
		
		// civilians died
		if(LifeScript.civilianDeadCount >= 1) {
			// A single civilian death is enough to set the failure text, and the return keeps the
			// chase music from starting this frame.
			missionMonitor.missionStatString = statusString1;
			return;
		}
		// seened set chase music
		if(AgentNavMeshScript.playerSeenCount >= 1 && ExtractionPointScript.isExtracted == false) {
			// This runs on every frame after the player has been seen, so setChaseMusic is called
			// repeatedly.
			gameMusic.setChaseMusic();
		}
	}
	
	
	/// <summary>
	/// Sets Time.timeScale back to 1 after the delay; WaitForSeconds counts scaled time, so a very
	/// small timeScale stretches the real wait.
	/// </summary>
	IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds(sec);
		// restore time
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Clears the status text after the delay by writing a blank string.
	/// </summary>
	IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	
	public void MsgUnlockNextStage(int value) {
		// Unlocks the next mission, Chapter2 Mission_11, through GameDataScript.
		GameDataScript.setUnlockMission("Chapter2", "Mission_11");
	}
	
}
