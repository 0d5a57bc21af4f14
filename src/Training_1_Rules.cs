/*
 * Sets up the first movement stage. Awake records the mission as selected. Start configures the
 * MissionMonitor with the description, a 20-second bonus limit, 100 bonus points and zero enemies.
 * Update reacts to shared static counters. When AgentNavMeshScript.playerSeenCount is above zero,
 * the status is set to failString1. If LifeScript reports exactly two sleeping or exactly two dead
 * enemies, normal music returns and the seen counter is reset. Otherwise, being seen switches to
 * chase music. The message receiver unlocks Training_2.
 */
using UnityEngine;

public class Training_1_Rules : MonoBehaviour {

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
	private string missionString = "Training_1";
	/// <summary>
	/// Empty, so a sighting blanks the status line instead of showing a failure.
	/// </summary>
	private string failString1 = string.Empty; 

	private float timeSecBonusLimit = 20f;
	private int timeBonusTP = 100;
	//-------------- Message for UI-----------------------------------
	[HideInInspector]
	public static string panelString = "Training 01\nMovement";
    public static string descriptionStringMain =  "Training 01 - Movement\n\n" 
    + "     Get to the other side, a red X mark indicates the extraction point." + "\n\n"
    + "     Use the left screen for movement to control walking and running. Right screen for camera control and action controls." + "\n\n" ;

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

		// Each count must be exactly two, and they are tested separately. One sleeping plus one
		// dead enemy does not match, and a third enemy in either state drops back to the chase
		// branch.
		if (LifeScript.enemySleepingCount ==2 || LifeScript.enemyDeadCount == 2) {
			gameMusic.setGameMusic(gameMusic.gameNormal);
			missionMonitor.missionStatString =string.Empty;
			// Zeroing the static seen counter keeps the chase branch from firing on the next
			// frame.
			AgentNavMeshScript.playerSeenCount = 0;
		} else {
			if (AgentNavMeshScript.playerSeenCount >= 1) {
				gameMusic.setChaseMusic ();
			}
		}

		
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks Training_2 in the same chapter.
		GameDataScript.setUnlockMission(chapterString, "Training_2");	
	}
}
