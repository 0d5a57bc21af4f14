/*
 * Runs a demolition mission that is won once two assigned scene objects have both been destroyed.
 * Awake writes the chapter and mission into GameDataScript's static fields and finds scene objects
 * by name. Start configures the MissionMonitor on this GameObject with the description, time bonus
 * and enemy counts, then hides the extraction point. Each frame, Update sets
 * ExtractionPointScript.isExtracted when both crates are gone. The same frame's chase-music check
 * then sees that flag and stops triggering the chase music.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_15_Rules : MonoBehaviour {

	/// <summary>
	/// Both crates are assigned in the Inspector. Unity's null comparison becomes true for each
	/// once its object is destroyed.
	/// </summary>
	public GameObject ammoCrate1;
	public GameObject ammoCrate2;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	//Game State.
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;

	//Mission Status
	private string chapterString = "Chapter2";
	private string missionString = "Mission_15";
	public static string panelString = "Mission 15\nAmmunition Supply";
	public static string descriptionStringMain = "Mission 15 - Ammunition Supply\n\n" + "     " + "The Panzers have ample supply of ammo which is a pain to defeat. Equip bombs then go to their supply warehouse and destroy all their ammo and weapons. This should greatly hinder their attack capabilities."  + "\n\n" + "     " + ""  + "\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	/// <summary>
	/// Shown nowhere in this class; no status text is set in Update.
	/// </summary>
	private string statusString1 = "The supply train got away.\nMission failed.";

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 3300;			//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	/// <summary>
	/// Passed to MissionMonitor only. Winning here depends on the crates, not on enemy counts.
	/// </summary>
	private int numOfEnemies = 6;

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

		// Sets the global fog density for this scene.
		RenderSettings.fogDensity = 0.04f;

	}
	
	// Update is called once per frame
	void Update () {

		//get to the goal
		if (ammoCrate1 == null && ammoCrate2 == null) {
			// There is no return here. The chase-music check below still runs on this frame, but
			// it now reads isExtracted as true and does nothing.
			ExtractionPointScript.isExtracted = true;
		}

		//Scan to see if the player is seen.
		if(AgentNavMeshScript.playerSeenCount >=1 && !ExtractionPointScript.isExtracted){
			gameMusic.setChaseMusic();
		}
	}

	//Slow Motion return time.
	IEnumerator SlowMotionReturn(float sec)
	{	
		// Scaled-time wait, then resets Time.timeScale to 1.
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay)
	{	
		yield return new WaitForSeconds(delay);
		// Replaces the status text with two spaces after the delay.
		missionMonitor.missionStatString = "  ";
	}

	public void MsgUnlockNextStage(int value){
		// Unlocks Mission_16 in Chapter2 whatever value is passed.
		GameDataScript.setUnlockMission (chapterString,"Mission_16");
	}

}
