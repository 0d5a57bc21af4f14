/*
 * Sets up a landmine training stage that has no enemies. Awake records the chapter and mission
 * names as the selected mission in GameDataScript. Start finds the MissionMonitor on the same
 * object and the MusicScript on the object named GameMusic. It then opens the extraction point and
 * copies the description, bonus time limit, bonus points and enemy counts into the monitor. Update
 * adds no rule of its own, so clearing rests on the monitor and the extraction point it enables.
 * When the stage is cleared, the message receiver unlocks Training_18 in the same chapter.
 */
using UnityEngine;
using System;
using System.Collections;

public class Training_17_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	private int numOfEnemies = 0;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_17";
	private string statusString1 = "You shot down a civilian. \nMission Failed!";
	private string statusString2 = "You killed an enemy. \nMission Failed!";

	private float timeSecBonusLimit = 30f;
	private int timeBonusTP = 800;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 17\nLandmines";
    public static string descriptionStringMain =  "Training 17 - Landmines\n\n" 
    + "     This area have no enemies but it's filled with landmines. Walk on dirty areas to avoid the mines or you can shoot the path at a distance to blow up a mine. Get to the other side safely. " + "\n\n"
    + "    \n\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: * * *\n";
	
   //-------------------------------------------------------

	void Awake () {

		// Awake runs before any Start in the scene, so the selected chapter and mission are
		// already stored when other components start.
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		if (GameDataScript.getMissionClearTime(chapterString, missionString) > 0) {

		} 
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
		// Both enemy counts stay at zero, matching a stage with only mines to get past.
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies =numOfExtraEnemies;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Waits delay seconds of scaled game time, then blanks the status line with two spaces rather
	/// than an empty string.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}


	//-------------------MESSAGE RECEIVERS ------------------
	
	public void MsgUnlockNextStage (int value) {
		// The int argument is not read. The unlock always targets the next stage in the Training
		// chapter.
		GameDataScript.setUnlockMission(chapterString, "Training_18");	
	}
}
