/*
 * Sets up an obstacle-clearing stage with a 60-second bonus limit, 100 bonus points and zero
 * counted enemies. Awake records the mission as selected, and Start configures the MissionMonitor.
 * Each frame, Update reads the static AgentNavMeshScript and LifeScript counters. A sighting
 * writes failString1. Exactly two sleeping or exactly two dead enemies restore normal music, clear
 * the status and reset the seen counter. Otherwise, a sighting switches to chase music. The
 * message receiver unlocks Training_4.
 */
using UnityEngine;

public class Training_3_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	public GameObject extraEnemy1;
	public GameObject extraEnemy2;

	private int numOfEnemies = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_3";
	/// <summary>
	/// Empty, so a sighting writes a blank status line instead of a failure message.
	/// </summary>
	private string failString1 = string.Empty; 
	
	private float timeSecBonusLimit = 60f;
	private int timeBonusTP = 100;
	//-------------- Message for UI-----------------------------------
	[HideInInspector]
	public static string panelString = "Training 03\nClearing Obstacles";
    public static string descriptionStringMain =  "Training 03 - Clearing Obstacles\n\n" 
    				+ "     Get to the other side of the area. Break anything that blocks the path. Some objects can break using melee attack or using a more powerful gun or a bomb.\n"+ "\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: * \n";
	
   //-------------------------------------------------------

	void Awake () {

		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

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

		if (AgentNavMeshScript.playerSeenCount>0) {
			missionMonitor.missionStatString =failString1;
		}

		// Each count is compared separately with exactly two, so one sleeping and one dead enemy
		// stays in the chase branch.
		if (LifeScript.enemySleepingCount ==2 || LifeScript.enemyDeadCount == 2) {
			gameMusic.setGameMusic(gameMusic.gameNormal);
			missionMonitor.missionStatString =string.Empty;
			// Zeroing the shared counter here stops the sighting branch and the chase music on the
			// next frame.
			AgentNavMeshScript.playerSeenCount = 0;
		} else {
			if (AgentNavMeshScript.playerSeenCount >= 1) {
				gameMusic.setChaseMusic ();
			}
		}

		
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks Training_4.
		GameDataScript.setUnlockMission(chapterString, "Training_4");	
	}
}
