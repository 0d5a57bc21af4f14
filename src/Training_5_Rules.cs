/*
 * Runs a tranquilizer stage with three enemies that must be put to sleep, not killed. Awake
 * records the mission as selected. Start configures the MissionMonitor with a 50-second bonus
 * limit, 300 bonus points and three enemies. Each frame, Update reads the static LifeScript
 * counters. Any dead enemy shows the failure text; if none has died and the sleeping count equals
 * numOfEnemies, the stage is marked extracted. Both outcomes reset
 * AgentNavMeshScript.playerSeenCount to zero. The message receiver unlocks Training_6.
 */
using UnityEngine;
using System.Collections;

public class Training_5_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	Camera mainCamera; RpgCharachterScript mainPlayerChar; 

	
	/// <summary>
	/// Compared with LifeScript.enemySleepingCount in Update, so it must match the number of
	/// enemies placed in the scene.
	/// </summary>
	private int numOfEnemies = 3;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_5";
	private string statusString1 = "You killed an enemy. \nMission Failed!";

	private float timeSecBonusLimit = 50f;
	private int timeBonusTP = 300;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 05\nTranquilizer";
    public static string descriptionStringMain =  "Training 05 - Tranquilizer\n\n" 
    				+ "     Put all enemies to sleep by activating the Tranq bullets for MK22. Tranq bullets are only effective when shot on the head."  + "  \n\n"
        			+ "Some enemies are protected with a helmet, shoot only on the exposed part of the head. " + "\n\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: *\n";
	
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


		// The death check comes first, so once one enemy is dead the sleeping count is no longer
		// checked. For example, 1 dead and 2 asleep shows the failure, and extraction is never
		// set.
		if(LifeScript.enemyDeadCount >= 1) {

			missionMonitor.missionStatString =statusString1;
			AgentNavMeshScript.playerSeenCount = 0;
		} else {
			// Requires equality with 3, so two sleeping enemies leave the stage open.
			if (LifeScript.enemySleepingCount == numOfEnemies) {
				
				// The counter is static, so this reset is seen by every reader of
				// AgentNavMeshScript.playerSeenCount.
				AgentNavMeshScript.playerSeenCount = 0;
				ExtractionPointScript.isExtracted = true;
			}
		}
			
		
	}

	/// <summary>
	/// After delay seconds, overwrites the status line with blanks.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks Training_6.
		GameDataScript.setUnlockMission(chapterString, "Training_6");	
	}
}
