/*
 * Runs the melee training stage with one enemy. Awake records the mission as selected. Start
 * configures the MissionMonitor with a 30-second bonus limit, 100 bonus points and an enemy count
 * of one. Update reads the static counters from AgentNavMeshScript and LifeScript. A sighting
 * before extraction shows the spotted failure. Exactly one sleeping enemy clears the status and
 * marks extraction done. Otherwise, a sighting switches to chase music. The message receiver
 * unlocks Training_3.
 */
using UnityEngine;

public class Training_2_Rules : MonoBehaviour {

	/// <summary>
    /// THIS IS A TRAINING MISSION WHERE PLAYER CANNOT SEE OR IS NOT SEEN BY THE ENEMIES
	/// </summary>

	MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	public GameObject extraEnemy1;
	public GameObject extraEnemy2;


	private int numOfExtraEnemies = 0;

	private string chapterString = "Training";
	private string missionString = "Training_2";
	private string failString1 = "You have been spotted.\nMission Failed!"; 
	
	private float timeSecBonusLimit = 30f;
	private int timeBonusTP = 100;
	private int numOfEnemies = 1;
	//-------------- Message for UI-----------------------------------
	[HideInInspector]
	public static string panelString = "Training 02\nMelee Attack";
    public static string descriptionStringMain =  "Training 02 - Melee Attack\n\n" 
    				+ "     Stun the enemy using a powerful blow on the back. A surprise attack is essential for a mellee stun." + "\n\n"
        			+ "     Avoid detection by walking slowly. You can also hit objects to create a sound and provoke an enemy." + "\n\n" ;

    public static string descriptionString =  descriptionStringMain + "Difficulty: *\n";
	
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
		
		// The isExtracted guard keeps a later sighting from overwriting the status once the stage
		// is cleared.
		if (AgentNavMeshScript.playerSeenCount>0 && !ExtractionPointScript.isExtracted) {
			missionMonitor.missionStatString =failString1;
		}

		// Only a sleeping enemy counts, so killing the enemy never clears the stage here. For
		// example, with a sleeping count of 1 and isExtracted false, the flag is set; on the next
		// frame the guard fails and the else branch runs.
		if (LifeScript.enemySleepingCount ==1 && !ExtractionPointScript.isExtracted) {

			// This runs after the spotted check in the same frame, so stunning the enemy after
			// being seen still erases the failure text.
			missionMonitor.missionStatString =string.Empty;
			ExtractionPointScript.isExtracted =true;
		} else {
			// After extraction this branch runs every frame, so a positive seen count still starts
			// chase music.
			if (AgentNavMeshScript.playerSeenCount >= 1) {
				gameMusic.setChaseMusic ();
			}
		}
	}

	//-------------------MESSAGE RECEIVERS ------------------
	public void MsgUnlockNextStage (int value) {
		// Ignores value and unlocks Training_3.
		GameDataScript.setUnlockMission(chapterString, "Training_3");	
	}
}
