/*
 * Runs a demolition mission in which destroying two assigned objects opens the extraction point,
 * instead of ending the mission directly. Awake writes the chapter and mission into
 * GameDataScript's static fields and finds scene objects by name. Start configures the
 * MissionMonitor on this GameObject and hides the extraction point. Each frame, Update checks the
 * two towers. When both are gone, it shows a prompt and enables extraction, leaving the player to
 * finish by reaching the point. Before that, chase music plays while the player is seen and not
 * extracted.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_16_Rules : MonoBehaviour {

	/// <summary>
	/// Both towers are assigned in the Inspector and destroyed during play. Each reads as null once
	/// its object is destroyed.
	/// </summary>
	public GameObject tower1;
	public GameObject tower2;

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
	private string missionString = "Mission_16";
	public static string panelString = "Mission 16\nCom Towers";
	public static string descriptionStringMain = "Mission 16 - Com Towers\n\n" + "     " + "We have intercepted a message from the enemy about re routing of supply vessels. We need to disable their communication system to further hinder their capabilities. Equip bombs and destroy the 2 towers."  + "\n\n" + "     " + ""  + "\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	/// <summary>
	/// The prompt shown once both towers are down.
	/// </summary>
	private string statusString1 = "Get to the extraction point to complete the mission.";

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 3300;	//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	/// <summary>
	/// Passed to MissionMonitor only. The win condition here does not use it.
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

	void Update () {

		//get to the goal
		if (tower1 == null && tower2 == null) {
			missionMonitor.missionStatString = statusString1;
			// Called again on every frame after both towers fall, together with the status text.
			missionMonitor.enableExtractionPoint();
			// Once the towers are gone, this return also stops the chase-music check, even before
			// extraction.
			return;
		}

		//Scan to see if the player is seen.
		if(AgentNavMeshScript.playerSeenCount >=1 && !ExtractionPointScript.isExtracted){
			gameMusic.setChaseMusic();
		}
	}

	//Slow Motion return time.
	IEnumerator SlowMotionReturn(float sec)
	{	
		// Restores the time scale to 1 after a wait counted in scaled time.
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
		// Unlocks Mission_17 in Chapter2. The integer argument is not used.
		GameDataScript.setUnlockMission (chapterString,"Mission_17");
	}
}
