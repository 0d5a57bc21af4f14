/*
 * Runs a mission in which two squads of three operators head for two tanks while the player tries
 * to stop them. Awake writes the chapter and mission into GameDataScript's static fields and finds
 * scene objects by name. Start configures the MissionMonitor on this GameObject and hides the
 * extraction point. Each frame, Update first tests the win condition: dead plus sleeping enemies
 * reaching numOfEnemies sets ExtractionPointScript.isExtracted. Otherwise it drives every operator
 * through AgentCharacterBehaviors toward its tank and pairs each one with a tank slot. Chase music
 * starts once a tank has an operator or the player is seen.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_18_Rules : MonoBehaviour {

	/// <summary>
	/// Squad A's three operators, all sent toward tankALocation and panzer4TankA.
	/// </summary>
	public AgentNavMeshScript operatorA_1;
	public AgentNavMeshScript operatorA_2;
	public AgentNavMeshScript operatorA_3;
	
	/// <summary>
	/// Squad B's three operators, all sent toward tankBLocation and panzer4TankB.
	/// </summary>
	public AgentNavMeshScript operatorB_1;
	public AgentNavMeshScript operatorB_2;
	public AgentNavMeshScript operatorB_3;


	/// <summary>
	/// Each tank supplies the enemyOperator1 to enemyOperator3 slots used in the checks, and its
	/// tankOperators count drives the music.
	/// </summary>
	public TankAgentScript panzer4TankA;
	public TankAgentScript panzer4TankB;

	/// <summary>
	/// The target positions passed to both the run-to call and the tank check for each squad.
	/// </summary>
	public Transform tankALocation;
	public Transform tankBLocation;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	//Game State.
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;

	//Mission Status
	private string chapterString = "Chapter2";
	private string missionString = "Mission_18";
	public static string panelString = "Mission 18\nForest Fairies";
	public static string descriptionStringMain = "Mission 18 - Forest Fairies\n\n" + "     " + "There are 2 Panzer IV tank squadron on standby hidden deep inside the woods. It's impossible for you to fight the tanks head on without our Sherman. Sneak in and eliminate the operators before they could activate the tanks."  + "\n\n" + "     " + ""  + "\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 5300;			//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	/// <summary>
	/// Win threshold for dead plus sleeping enemies. For example, 4 dead and 2 sleeping gives 6,
	/// which ends the mission.
	/// </summary>
	private int numOfEnemies = 6;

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

		// Sets the global fog density for this scene.
		RenderSettings.fogDensity = 0.035f;
	}
	
	// Update is called once per frame
	void Update () {


		//get to the goal
		if (LifeScript.enemyDeadCount+LifeScript.enemySleepingCount >= numOfEnemies) {
			// Checked before any operator calls, so once the count is reached the operators are no
			// longer driven and the music check is skipped.
			ExtractionPointScript.isExtracted = true;
			return;
		}

		// These calls repeat every frame until the win condition returns early, one per operator,
		// each with its squad's tank location.
		AgentCharacterBehaviors.agentSetRunTo (operatorA_1, tankALocation);
		AgentCharacterBehaviors.agentSetRunTo (operatorA_2, tankALocation);
		AgentCharacterBehaviors.agentSetRunTo (operatorA_3, tankALocation);

		// Each operator is paired with the tank slot of the same index, so operatorA_1 goes with
		// enemyOperator1. Within each squad, the run-to calls come before these checks.
		AgentCharacterBehaviors.checkAgentGoTank (operatorA_1, tankALocation,panzer4TankA,panzer4TankA.enemyOperator1);
		AgentCharacterBehaviors.checkAgentGoTank (operatorA_2, tankALocation,panzer4TankA,panzer4TankA.enemyOperator2);
		AgentCharacterBehaviors.checkAgentGoTank (operatorA_3, tankALocation,panzer4TankA,panzer4TankA.enemyOperator3);

		// Squad B gets the same sequence as squad A, using its own location and tank.
		AgentCharacterBehaviors.agentSetRunTo (operatorB_1, tankBLocation);
		AgentCharacterBehaviors.agentSetRunTo (operatorB_2, tankBLocation);
		AgentCharacterBehaviors.agentSetRunTo (operatorB_3, tankBLocation);

		AgentCharacterBehaviors.checkAgentGoTank (operatorB_1, tankBLocation,panzer4TankB,panzer4TankB.enemyOperator1);
		AgentCharacterBehaviors.checkAgentGoTank (operatorB_2, tankBLocation,panzer4TankB,panzer4TankB.enemyOperator2);
		AgentCharacterBehaviors.checkAgentGoTank (operatorB_3, tankBLocation,panzer4TankB,panzer4TankB.enemyOperator3);


		//the first entering the tank will activate the level music to chasing.
		if (panzer4TankA.tankOperators >= 1 || panzer4TankB.tankOperators >= 1) {
			// Unlike the player-seen branch, this tank check ignores isExtracted. The else means
			// setChaseMusic is called at most once per frame.
			gameMusic.setChaseMusic ();
		} else if (AgentNavMeshScript.playerSeenCount >= 1 && !ExtractionPointScript.isExtracted) {
			// Reached only while neither tank has an operator.
			gameMusic.setChaseMusic ();
		}


	}

	//Slow Motion return time.
	IEnumerator SlowMotionReturn(float sec)
	{	
		// Waits in scaled time, then sets Time.timeScale back to 1.
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay)
	{	
		yield return new WaitForSeconds(delay);
		// Blanks the status text with two spaces after the delay.
		missionMonitor.missionStatString = "  ";
	}

	public void MsgUnlockNextStage(int value){
		// Unlocks Mission_19 in Chapter2. The value argument does not affect the result.
		GameDataScript.setUnlockMission (chapterString,"Mission_19");
	}
}
