/*
 * Runs a turret stage with no enemies and a bonus for not shooting. Awake records the mission as
 * selected. If the mission already has a clear time, Awake also marks the bonus as taken, so a
 * replay cannot earn it. Start configures the MissionMonitor with the description, time bonus and
 * zero enemy counts. Each frame, Update reads the static MissionMonitor.playerGunShots counter and
 * ExtractionPointScript.isExtracted. A shot-free extraction adds techPointBonus to the monitor
 * once, while any recorded shot shows a no-bonus notice. The message receiver unlocks Training_20.
 */
using UnityEngine;
using System.Collections;

public class Training_19_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	private int numOfEnemies = 0;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_19";
	private string statusString1 = "Gun Shot Detected, No Bonus points.";
	private string statusString2 = "You killed the target. \nMission Failed!";

	private float timeSecBonusLimit = 30f;
	private int timeBonusTP = 800;
	/// <summary>
	/// Added on top of the monitor's timeBonusTP. With the values Start assigns, a shot-free
	/// extraction raises it from 800 to 2800.
	/// </summary>
	private int techPointBonus = 2000;
	/// <summary>
	/// Becomes true after a payout or on a replay of a cleared mission. Once true, the bonus branch
	/// cannot run again.
	/// </summary>
	private bool isBonusAcquired;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 19\nTurrets";
    public static string descriptionStringMain =  "Training 19 - Turrets\n\n" 
    + "     Automatic turrets is an advanced technology of our enemy. You can temporary disable it using a shot of EMP bullet or you can destroy it with enough firepower." + "\n\n"
	+ "    Get to the other side safely. Get a bonus Tech Points if you pass this mission without shooting your gun. " + "\n\n";

    public static string descriptionString =  descriptionStringMain + "Difficulty: * * *\n";
	
   //-------------------------------------------------------

	void Awake () {

		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		if (GameDataScript.getMissionClearTime(chapterString, missionString) > 0) {
			// A clear time above zero means the mission was cleared before, so the bonus counts as
			// already acquired.
			isBonusAcquired = true;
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
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies =numOfExtraEnemies;
	
	}
	
	// Update is called once per frame
	void Update () {
		// The bonus goes to the monitor's timeBonusTP, which the result dialog pays.
		if (ExtractionPointScript.isExtracted && MissionMonitor.playerGunShots == 0 && !isBonusAcquired) {
			// All three conditions must hold in the same frame. The isBonusAcquired guard stops
			// the addition from repeating on every frame after extraction.
			missionMonitor.timeBonusTP +=techPointBonus;
			Debug.Log("Bonus Acquired");
			isBonusAcquired=true;
		} else if(MissionMonitor.playerGunShots > 0) {
			missionMonitor.missionStatString = statusString1;
		}

	}
	/// <summary>
	/// Blanks the status after a delay in scaled seconds, which would clear the gunshot notice if
	/// it were started.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	//-------------------MESSAGE RECEIVERS ------------------
	
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks the next training stage.
		GameDataScript.setUnlockMission(chapterString, "Training_20");	
	}
}
