/*
 * Runs a pursuit stage in which one target enemy must be caught alive. Awake stores the mission as
 * the selected one, and Start configures the MissionMonitor with the description, time bonus and
 * an enemy count of one. Update checks the target every frame in a fixed order. If the target
 * comes within 2 units of targetDestination, the escape failure is shown. Otherwise, a dead target
 * shows the kill failure, and a sleeping target sets the static ExtractionPointScript.isExtracted
 * flag. The message receiver unlocks Training_19.
 */
using UnityEngine;
using System.Collections;

public class Training_18_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER HAVE TO CHASE A TARGET ENEMY
	/// </summary>
	public LifeScript targetEnemy;
	/// <summary>
	/// Set in the Inspector together with targetEnemy. Update dereferences both on every frame from
	/// the first one on.
	/// </summary>
	public Transform targetDestination;

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	private int numOfEnemies = 1;
	private int numOfMonsters = 0;

	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_18";
	private string statusString1 = "Target enemy got away. \nMission Failed!";
	private string statusString2 = "You killed the target. \nMission Failed!";

	private float timeSecBonusLimit = 30f;
	private int timeBonusTP = 800;
	//-------------- Message for UI-----------------------------------
	public static string panelString = "Training 18\nHot Pursuit";
    public static string descriptionStringMain =  "Training 18 - Hot Pursuit\n\n" 
    + "     We need this target alive, don't let him escape. Follow and disable the enemy before He gets away. In some cases the enemy may run faster than you so find a good opportunity then tranquilize him." + "\n\n"
    + "    \n\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: * * *\n";
	
   //-------------------------------------------------------

	void Awake () {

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
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies =numOfExtraEnemies;
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Distance is tested first, so a target that is asleep within 2 units of the destination
		// still counts as escaped. For example, at 1.5 units the escape text is written and
		// extraction is not set that frame.
		if (Vector3.Distance(targetDestination.position, targetEnemy.transform.position) <=2) {
			missionMonitor.missionStatString = statusString1;
		} else if (targetEnemy.isDead) {
			missionMonitor.missionStatString = statusString2;
		} else if (targetEnemy.isSleeping) {
			// Sets the static flag directly, so the player does not have to walk to the extraction
			// point. Nothing here clears it, so it stays true on later frames.
			ExtractionPointScript.isExtracted = true;
		}
	}
	/// <summary>
	/// After delay seconds, replaces the status text with blanks, which removes any failure message
	/// shown.
	/// </summary>
	IEnumerator DisableMissionStat (float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	//-------------------MESSAGE RECEIVERS ------------------
	
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks the next training stage in the same chapter.
		GameDataScript.setUnlockMission(chapterString, "Training_19");	
	}
}
