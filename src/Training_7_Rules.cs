/*
 * Runs a second tranquilizer stage with three armed enemies that must be put to sleep. Awake
 * records the mission as selected. Start configures the MissionMonitor with a 50-second bonus
 * limit, 500 bonus points and three enemies. Each frame, Update checks the static LifeScript
 * counters. A single dead enemy shows the failure, and all three asleep with none dead marks the
 * stage extracted. Each outcome zeroes AgentNavMeshScript.playerSeenCount. The message receiver
 * unlocks Training_8.
 */
using UnityEngine;
using System.Collections;

public class Training_7_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	
	/// <summary>
	/// Must equal the number of enemies in the scene, because Update compares the sleeping total
	/// with it for equality.
	/// </summary>
	private int numOfEnemies = 3;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_7";
	private string statusString1 = "You killed an enemy. \nMission Failed!";

	private float timeSecBonusLimit = 50f;
	private int timeBonusTP = 500;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 07\nTranquilizer 2";
    public static string descriptionStringMain =  "Training 07 - Tranquilizer 2\n\n" 
    				+ "     Put all enemies to sleep, this time all enemies are armed, be prepared when they spotted you. Provoke them to move by shooting objects to create sound, just be sure to use a silenced gun. " + "\n\n" ;
    
    public static string descriptionString =  descriptionStringMain + "Difficulty: * *\n";
	
   //-------------------------------------------------------

	void Awake () {

		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		if (GameDataScript.getMissionClearTime(chapterString, missionString) > 0) {

		} 
	}
	// Use this for initialization
	void Start () {
	
		missionMonitor = gameObject.GetComponent (typeof(MissionMonitor)) as MissionMonitor;
		gameMusic = GameObject.Find ("GameMusic").GetComponent (typeof(MusicScript)) as MusicScript;

		missionMonitor.enableExtractionPoint(); 
		missionMonitor.missionDescriptionString =descriptionStringMain;
		missionMonitor.timeSecBonusLimit =timeSecBonusLimit;
		missionMonitor.timeBonusTP  =timeBonusTP ;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies =numOfExtraEnemies;
	
	}
	
	// Update is called once per frame
	void Update () {
		if (AgentNavMeshScript.playerSeenCount >= 1) {
		} 
		if (TZombieAgentScript.playerSeenCount >= 1) {
			
		}

		
		// The death test takes priority, so one kill ends any chance of extraction here. For
		// example, 1 dead and 2 asleep still shows the failure.
		if(LifeScript.enemyDeadCount >= 1) {

			missionMonitor.missionStatString =statusString1;
			AgentNavMeshScript.playerSeenCount = 0;
		} else {
			// For example, 3 asleep and 0 dead passes; 2 asleep keeps the stage running.
			if (LifeScript.enemySleepingCount == numOfEnemies) {
				
				// Zeroes the shared seen counter, which every AgentNavMeshScript reader sees.
				AgentNavMeshScript.playerSeenCount = 0;
				ExtractionPointScript.isExtracted = true;
			}
		}
		
	}

	/// <summary>
	/// After the delay, replaces the status text with spaces.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks Training_8.
		GameDataScript.setUnlockMission(chapterString, "Training_8");	
	}
}
