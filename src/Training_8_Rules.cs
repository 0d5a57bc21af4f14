/*
 * Runs a detection stage with one enemy. Awake records the mission as selected. Start configures
 * the MissionMonitor with a 90-second bonus limit, 700 bonus points and one enemy. In any frame
 * where AgentNavMeshScript.playerSeenCount is positive, Update shows the spotted failure, switches
 * to chase music and disables the extraction point. It also shows the same failure when any enemy
 * is dead, and then resets the seen counter. The message receiver unlocks Training_9.
 */
using UnityEngine;
using System.Collections;

public class Training_8_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	
	private int numOfEnemies = 1;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_8";
	private string statusString1 = "You have been spotted. \nMission Failed!";

	private float timeSecBonusLimit = 90f;
	private int timeBonusTP = 700;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 08\nWar Dogs";
    public static string descriptionStringMain =  "Training 08 - War Dogs\n\n" 
    				+ "     A highly trained dogs used for detection and tracking as well as fighting. These dogs have very good senses and can detect you at farther distances." + "\n\n"
        			+ "Get to the other side of the base without being detected. Provoke enemies to move by shooting bottles or any other objects that creates sound." + "\n\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: * * \n";
	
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
		// Runs on every frame while the seen count stays positive, so the failure text, chase
		// music and disabled extraction point are reapplied each frame.
		if (AgentNavMeshScript.playerSeenCount >= 1) {
			missionMonitor.missionStatString =statusString1;
			gameMusic.setChaseMusic ();
			missionMonitor.disableExtractionPoint();
		} 
		

		
		// A dead enemy reuses the spotted message. The sighting check runs before this reset, so a
		// new sighting is still acted on for one frame before the counter is zeroed.
		if(LifeScript.enemyDeadCount >= 1) {

			missionMonitor.missionStatString =statusString1;
			AgentNavMeshScript.playerSeenCount = 0;
		} else {
			if (LifeScript.enemySleepingCount == numOfEnemies) {
			}
		}
		
	}

	/// <summary>
	/// Blanks the status line with spaces after delay seconds of scaled time.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks Training_9.
		GameDataScript.setUnlockMission(chapterString, "Training_9");	
	}
}
