/*
 * Runs a hostage rescue stage with five enemies and three civilians. Awake records the mission as
 * selected and caches the AgentNavMeshScript of each enemy. Start configures the MissionMonitor
 * and, on a first clear, raises the chapter-complete dialog flag. Update plays chase music when
 * the player is seen and stops with a failure if any civilian has died. It retags all civilians as
 * Player when one falls asleep or when enemy 1 or enemy 3 reaches sound alert level 2. Extraction
 * is set once dead plus sleeping enemies reach five. The message receiver unlocks an entry in the
 * Challenges chapter.
 */
using UnityEngine;
using System.Collections;

public class Training_20_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	/// <summary>
	/// Civilians and enemies are assigned in the Inspector. Awake reads the enemy references, so
	/// all five must be set before the scene loads.
	/// </summary>
	public LifeScript civilian1;
	public LifeScript civilian2;
	public LifeScript civilian3;
	public LifeScript enemy1;
	public LifeScript enemy2;
	public LifeScript enemy3;
	public LifeScript enemy4;
	public LifeScript enemy5;
	AgentNavMeshScript enemy1Agent;
	AgentNavMeshScript enemy2Agent;
	AgentNavMeshScript enemy3Agent;
	AgentNavMeshScript enemy4Agent;
	AgentNavMeshScript enemy5Agent;

	private int numOfEnemies = 5;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_20";
	private string statusString1 = "Civilians Died. \nMission Failed!";
	private string statusString2 = "Take the civilians to safety.";

	private float timeSecBonusLimit = 60f;
	private int timeBonusTP = 1000;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 20\nRescue Mission";
    public static string descriptionStringMain =  "Training 20 - Rescue Mission\n\n" 
    + "     The enemy is holding some hostages. Save the civilians without being seen. They will kill all civilians if they sense a threat." + "\n\n"
    + "     " + "\n\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: * * * *\n";
	
   //-------------------------------------------------------

	void Awake () {

		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		if (GameDataScript.getMissionClearTime(chapterString, missionString) > 0) {

		}

		// Cached in Awake so the agents are in place before the first Update reads their alert
		// levels.
		enemy1Agent = enemy1.gameObject.GetComponent (typeof(AgentNavMeshScript)) as AgentNavMeshScript;
		enemy2Agent = enemy2.gameObject.GetComponent (typeof(AgentNavMeshScript)) as AgentNavMeshScript;
		enemy3Agent = enemy3.gameObject.GetComponent (typeof(AgentNavMeshScript)) as AgentNavMeshScript;
		enemy4Agent = enemy4.gameObject.GetComponent (typeof(AgentNavMeshScript)) as AgentNavMeshScript;
		enemy5Agent = enemy5.gameObject.GetComponent (typeof(AgentNavMeshScript)) as AgentNavMeshScript;

	}
	// Use this for initialization
	void Start () {
		int randomAgent = UnityEngine.Random.Range(1, 3);

		missionMonitor = gameObject.GetComponent (typeof(MissionMonitor)) as MissionMonitor;
		gameMusic = GameObject.Find ("GameMusic").GetComponent (typeof(MusicScript)) as MusicScript;

		missionMonitor.enableExtractionPoint(); 
		missionMonitor.missionDescriptionString =descriptionStringMain;
		missionMonitor.timeSecBonusLimit =timeSecBonusLimit;
		missionMonitor.timeBonusTP  =timeBonusTP ;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies =numOfExtraEnemies;

		// A clear time of zero means the stage has never been cleared, so the static dialog flag
		// is raised only on the first clear.
		if (GameDataScript.getMissionClearTime(chapterString, missionString) == 0) {
			MissionMonitor.showChapterCompleteDialog = true;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// Checked before the civilian test, so the music still changes on frames that return
		// early.
		if (AgentNavMeshScript.playerSeenCount >= 1) {
			gameMusic.setChaseMusic ();
		} 

		// One civilian death is enough to fail. The return skips retagging and the extraction
		// check, so putting every enemy down afterwards cannot clear the stage.
		if (civilian1.isDead || civilian2.isDead || civilian3.isDead) {
			missionMonitor.missionStatString = statusString1;
			return;
		}
		// While a civilian stays asleep, the tags are rewritten every frame.
		if (civilian1.isSleeping || civilian2.isSleeping || civilian3.isSleeping) {
			SetCivilianTags();
		}
		// Only enemy 1 and enemy 3 are watched, and only alert level 2 exactly triggers the
		// retagging.
		if (enemy1Agent.soundAllertLevel == 2 || enemy3Agent.soundAllertLevel == 2) {
			SetCivilianTags();
		}
		// Sums static LifeScript totals. For example, 3 dead and 2 asleep gives 5, which equals
		// numOfEnemies and sets the flag.
		if (LifeScript.enemyDeadCount+LifeScript.enemySleepingCount == numOfEnemies) {
			ExtractionPointScript.isExtracted = true;
		}
		
	}

	/// <summary>
	/// Gives all three civilians the Player tag at once, whichever condition triggered the call.
	/// </summary>
	void SetCivilianTags() {
		civilian1.tag = "Player";
		civilian2.tag = "Player";
		civilian3.tag = "Player";
	}

	/// <summary>
	/// After the delay, overwrites the status text with spaces.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	//-------------------MESSAGE RECEIVERS ------------------
	
	public void MsgUnlockNextStage (int value) {
		// Targets the Challenges chapter instead of the Training chapter.
		GameDataScript.setUnlockMission("Challenges", "Challenge_1");	
	}

}
