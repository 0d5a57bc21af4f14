/*
 * Sets up the barrel-explosion stage. Awake records the mission as selected. Start configures the
 * MissionMonitor with a 30-second bonus limit, 200 bonus points and no enemies. If the mission has
 * no clear time yet, Start also raises MissionMonitor.showChapterCompleteDialog. Update adds no
 * rule of its own, so clearing rests on the monitor and the extraction point it enables. The
 * message receiver unlocks two missions at once: Mission_1 in Chapter1 and Training_7.
 */
using UnityEngine;
using System.Collections;

public class Training_6_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	private int numOfEnemies = 0;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;
	private string chapterString = "Training";
	private string missionString = "Training_6";
	private string statusString1 = "You killed an enemy. \nMission Failed!";

	private float timeSecBonusLimit = 30f;
	private int timeBonusTP = 200;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 06\nFireworks";
    public static string descriptionStringMain =  "Training 06 - Fireworks\n\n" 
    				+ "     Destroy the wooden gate to get to the other side. Shoot flammable barrels to make an explosion and instantly destroys near objects. "  + "  \n\n"
        			+ "On stealth missions avoid creating explosions, enemy will know your location instantly. " + "\n\n" ;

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

		// A clear time of zero means this is the first clear, so the static dialog flag is raised
		// only then and stays set for MissionMonitor to read.
		if (GameDataScript.getMissionClearTime(chapterString, missionString) == 0) {
			MissionMonitor.showChapterCompleteDialog = true;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		if (AgentNavMeshScript.playerSeenCount >= 1) {
		} 
		if (TZombieAgentScript.playerSeenCount >= 1) {
			
		} 
		
	}

	/// <summary>
	/// Blanks the status line with spaces once delay seconds of scaled time have passed.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Unlocks the first mission of Chapter1 before the next training stage, so clearing this
		// stage opens both.
		GameDataScript.setUnlockMission("Chapter1", "Mission_1");	
		GameDataScript.setUnlockMission(chapterString, "Training_7");	
	}
}
