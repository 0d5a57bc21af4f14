/*
 * Runs a shooting range stage. Awake records the mission as selected and, on a replay of a cleared
 * mission, sets the guard's gun index to 2. Start configures the MissionMonitor and finds the
 * scene object named Bottles. Each frame, Update counts the children still under Bottles, shows
 * that count in the status line, and marks extraction done when the count reaches zero.
 * Deactivated children still count, so a bottle must leave the hierarchy to lower the count. The
 * message receiver unlocks Training_5.
 */
using UnityEngine;

public class Training_4_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	/// <summary>
	/// Assigned in the Inspector. Only its selectedGunIndex is touched, and only for a mission that
	/// was already cleared.
	/// </summary>
	public GunSelectionScript enemyGuardGun;
	private int numOfEnemies = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_4";
	/// <summary>
	/// Used as a prefix rather than a failure message; Update appends the live count, as in
	/// Remaining Bottles: 12.
	/// </summary>
	private string failString1 = "Remaining Bottles: "; 
	/// <summary>
	/// The 16 is replaced in Start by the real child count of Bottles.
	/// </summary>
	private int remainingBottles = 16;
	
	private float timeSecBonusLimit = 60f;
	private int timeBonusTP = 100;
	private GameObject bottlesGO;
	//-------------- Message for UI-----------------------------------
	[HideInInspector]
	public static string panelString = "Training 04\nShooting Practice";
    public static string descriptionStringMain =  "Training 04 - Shooting Practice\n\n" 
    				+ "     Shoot all 16 bottles in the shooting range. Use manual aim (activated) to target the bottles, auto aim (deactivated) will always target nearest enemy.\n" +  "\n"
    				+ "     Use the Setup Menu to get and equip MK22 Gun." + "\n\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: * \n";
	
   //-------------------------------------------------------

	void Awake () {

		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		if (GameDataScript.getMissionClearTime(chapterString, missionString) >0) {
			// Set in Awake so the value is in place before any Start runs.
			enemyGuardGun.selectedGunIndex = 2;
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

		// GameObject.Find only returns active objects, so the scene needs an active object named
		// Bottles, or Update cannot read the count.
		bottlesGO = GameObject.Find("Bottles");
		remainingBottles = bottlesGO.transform.childCount;
	
	}
	
	// Update is called once per frame
	void Update () {

		// The count is taken fresh each frame rather than decremented, so any way a bottle leaves
		// its parent lowers the count.
		remainingBottles = bottlesGO.transform.childCount;
		missionMonitor.missionStatString =failString1+remainingBottles.ToString();

		// Zero bottles sets the static flag directly. Nothing here sets it back.
		if (remainingBottles == 0) {
			ExtractionPointScript.isExtracted = true;
		}
		
		if (LifeScript.enemySleepingCount ==1 && !ExtractionPointScript.isExtracted) {
			
		} else {
			if (AgentNavMeshScript.playerSeenCount >= 1) {

			}
		}
		
		
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks Training_5.
		GameDataScript.setUnlockMission(chapterString, "Training_5");	
	}
}
