/*
 * Runs an escort mission: the player must keep a friendly tank alive until it gets near a
 * destination. Awake writes the chapter and mission into GameDataScript's static fields and finds
 * scene objects by name. Start passes the description, time bonus and enemy counts to the
 * MissionMonitor on this GameObject, hides the extraction point and sets fog. Each frame, Update
 * checks in a fixed order: tank death first (failure), then distance to the destination (success
 * through ExtractionPointScript.isExtracted), and only then whether to play chase music.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_13_Rules : MonoBehaviour {

	/// <summary>
	/// The point the tank must reach. Only its position is read, through a straight-line distance
	/// check.
	/// </summary>
	public Transform tankDestination;
	/// <summary>
	/// The escorted tank's LifeScript. Its isDead flag marks failure and its transform gives the
	/// tank's position.
	/// </summary>
	public LifeScript tankLife;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	//Game State.
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;

	//Mission Status
	private string chapterString = "Chapter2";
	private string missionString = "Mission_13";
	public static string panelString = "Mission 13\nAnti Tank Dogs";
	public static string descriptionStringMain = "Mission 13 - Anti Tank Dogs\n\n" + "     " + "The enemy is using explosive dogs to counter our Sherman tanks. These are highly trained dogs that carry bombs that explodes near tanks. This is a cruel fate of for the dogs but an effective weapon against tanks. " + "\n\n" + "     " + "Protect our Sherman tank until it reaches its destination, scout ahead and eliminate threats before it destroys our tank."  + "\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	private string statusString1 = "Our Sherman tank is destroyed.\nMission failed.";

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 3300;			//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	private int numOfEnemies = 2;
	/// <summary>
	/// Kept only in this class; Start does not pass it to MissionMonitor.
	/// </summary>
	private int numOfCivilians = 4;

	void Awake(){


		//Identify Chapter and Mission.
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;


		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find ("MainPlayer").GetComponent<RpgCharachterScript> ();
		missMonitor = GameObject.Find ("MissionMonitor").GetComponent<MissionMonitor> ();
			
	}
	
	// Use this for initialization
	void Start () {

		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();

		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();

		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;

		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;

		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		// Sets a slightly denser global fog than the 0.03 used in the previous missions.
		RenderSettings.fogDensity = 0.04f;

	}
	
	// Update is called once per frame
	void Update () {

		// Checked before the distance test, so a tank that dies inside the goal radius is still
		// reported as a failure. The return repeats every frame and also stops chase music.
		if (tankLife.isDead) {
			missionMonitor.missionStatString = statusString1;
			return;
		}

		// Skipped once the static flag is set, so the distance is no longer computed after
		// success.
		if (!ExtractionPointScript.isExtracted) {

			// Vector3.Distance is a full 3D distance, so a difference in height also counts toward
			// it.
			float distance = Vector3.Distance(tankLife.transform.position,tankDestination.position);

			// A tank 10.5 units from the destination counts as arrived. At 11.2 units the check
			// repeats on the next frame.
			if(distance <= 11){
				// Setting this shared static flag also makes the chase-music condition below false
				// on later frames.
				ExtractionPointScript.isExtracted = true;
				return;
			}

		}

		//Scan to see if the player is seen.
		if(AgentNavMeshScript.playerSeenCount >=1 && !ExtractionPointScript.isExtracted){
			gameMusic.setChaseMusic();
		}
	}

	//Slow Motion return time.
	IEnumerator SlowMotionReturn(float sec)
	{	
		// The wait uses scaled time, so slow motion stretches the real delay before the time scale
		// returns to 1.
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay)
	{	
		yield return new WaitForSeconds(delay);
		// Blanks the status text with two spaces after the delay.
		missionMonitor.missionStatString = "  ";
	}

	public void MsgUnlockNextStage(int value){
		// The argument is not used in the body. Any call unlocks Mission_14 in Chapter2.
		GameDataScript.setUnlockMission (chapterString,"Mission_14");
	}

}
