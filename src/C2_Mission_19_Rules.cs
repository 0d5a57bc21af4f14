/*
 * Drives the Kirsa rescue mission. Awake records the selected chapter and mission and finds scene
 * objects by name. Start passes the time bonus and enemy counts to the MissionMonitor and turns
 * the extraction point on from the outset. Each frame, Update checks whether kirsa is within 4
 * units of extractionArea and, if so, sets the shared static ExtractionPointScript.isExtracted
 * flag. Otherwise it keeps three operators running to the tank location and boarding it, and it
 * switches to chase music once AgentNavMeshScript.playerSeenCount shows the player has been seen.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_19_Rules : MonoBehaviour {
	public TankAgentScript panzer4TankA;
	public Transform tankALocation;
	public AgentNavMeshScript operatorA_1;
	public AgentNavMeshScript operatorA_2;
	public AgentNavMeshScript operatorA_3;
	public GameObject kirsa;
	public GameObject extractionArea;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	
	private MissionMonitor missMonitor;

	private string chapterString = "Chapter2";
	private string missionString = "Mission_19";

	private string statusString1 = "Get to the extraction point to complete the mission.";

	/// <summary>
	/// Only the bonus limit, bonus TP and the two enemy counts reach the MissionMonitor in Start;
	/// the monster and civilian counts are not passed on.
	/// </summary>
	private float timeSecBonusLimit = 240;
	private int timeBonusTP = 5000;	
	private int numOfEnemies = 9;
	private int numOfMonsters = 2;
	private int numOfCivilians = 2;

	/// <summary>
	/// Static so other code can read the mission text without an instance; descriptionString is the
	/// main text with the difficulty stars appended, while the monitor is given only the main text.
	/// </summary>
	public static string panelString = "Mission 19\nKirsa";
	public static string descriptionStringMain = "Mission 19 - Kirsa\n\n     We found the location of the Panzer division commander. She’s held as prisoner and treated as traitor in their main camp. Infiltrate the area, avoid detection and bring her back alive.\n\n     \n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * *\n";

	/// <summary>
	/// Runs before Start, so the selected chapter and mission are recorded before any Start reads
	/// them.
	/// </summary>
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

		// Unlike most missions in this chapter, the extraction point is available from the
		// beginning.
		missionMonitor.enableExtractionPoint();

		missionMonitor.missionDescriptionString = C2_Mission_19_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.035f; 
	}

	void Update () {
		float dist = Vector3.Distance(kirsa.transform.position, extractionArea.transform.position);
		// For example, a distance of 3.9 sets the flag, and the return skips the operator orders
		// and the music check for that frame.
		if(dist <= 4.0) {
			ExtractionPointScript.isExtracted = true;
			return;
		}

		// The run orders are issued again every frame, always before the boarding checks.
		AgentCharacterBehaviors.agentSetRunTo(operatorA_1, tankALocation);
		AgentCharacterBehaviors.agentSetRunTo(operatorA_2, tankALocation);
		AgentCharacterBehaviors.agentSetRunTo(operatorA_3, tankALocation);

		// Each operator is paired with its own enemyOperator slot on the same tank: operator 1
		// with slot 1, and so on.
		AgentCharacterBehaviors.checkAgentGoTank(operatorA_1, tankALocation, panzer4TankA, panzer4TankA.enemyOperator1);
		AgentCharacterBehaviors.checkAgentGoTank(operatorA_2, tankALocation, panzer4TankA, panzer4TankA.enemyOperator2);
		AgentCharacterBehaviors.checkAgentGoTank(operatorA_3, tankALocation, panzer4TankA, panzer4TankA.enemyOperator3);

		// Chase music starts only while the extraction flag is still false.
		if( AgentNavMeshScript.playerSeenCount > 0 && ExtractionPointScript.isExtracted == false ) {
			gameMusic.setChaseMusic();
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the delay grows while Time.timeScale is below 1;
	/// afterwards normal speed is restored.
	/// </summary>
	IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// After the delay, the status text is replaced with two spaces, which clears the on-screen
	/// message.
	/// </summary>
	IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	/// <summary>
	/// Unlocks Chapter2 Mission_20 in the stored game data.
	/// </summary>
	public void MsgUnlockNextStage(int value) {
		// C2_Mission_20
		GameDataScript.setUnlockMission("Chapter2", "Mission_20");
	}
}
