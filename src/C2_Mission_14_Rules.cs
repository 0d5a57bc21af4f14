/*
 * Runs a mission that is won when enough enemies are down, counting both killed and sleeping ones.
 * Awake writes the chapter and mission into GameDataScript's static fields and finds scene objects
 * by name. Start configures the MissionMonitor on this GameObject with the description, time bonus
 * and enemy counts, then hides the extraction point. Each frame, Update compares LifeScript's
 * static dead and sleeping counters with numOfEnemies and sets ExtractionPointScript.isExtracted
 * when the threshold is reached. Until then it plays chase music whenever the player has been
 * seen.
 */
using System;
using UnityEngine;
using System.Collections;

public class C2_Mission_14_Rules : MonoBehaviour {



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
	private string missionString = "Mission_14";
	public static string panelString = "Mission 14\nDouble Trouble";
	public static string descriptionStringMain = "Mission 14 - Double Trouble\n\n" + "     " + "There are 2 panzer III tanks closing in your current location. This tank has more power and range than the Panzer II, but it has the same weakness."  + "\n\n" + "     " + "Eliminate the tanks, use an anti tank dogs if you have to, it's located at cottage by the woods. The dogs are in an idle state and will not attack. Lightly hit the dog to start an attack."  + "\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	private string statusString1 = "The supply train got away. \n Mission failed.";

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 180;
	private int timeBonusTP = 4300;			//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	/// <summary>
	/// Used both as the win threshold in Update and as the count handed to MissionMonitor in Start.
	/// </summary>
	private int numOfEnemies = 5;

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

		// Kept disabled for the whole mission, because success is signalled directly through
		// isExtracted rather than by reaching a point.
		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;

		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;

		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		// Sets the global fog density for this scene.
		RenderSettings.fogDensity = 0.04f;
	}

	/// <summary>
	/// The success test adds LifeScript.enemyDeadCount and LifeScript.enemySleepingCount. For
	/// example, 3 dead and 2 sleeping gives 5, which is at least 5, so the mission completes. With
	/// 3 dead and 1 sleeping it keeps running. Sleeping enemies count the same as dead ones.
	/// </summary>
	void Update () {

		//get to the goal
		if (LifeScript.enemyDeadCount+LifeScript.enemySleepingCount >= numOfEnemies) {
			ExtractionPointScript.isExtracted = true;
			// Returning here skips the chase-music check on the frame the goal is met and on every
			// frame after.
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
		// Waits in scaled time, then restores normal speed by setting the time scale to 1.
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1;
	}
	
	IEnumerator DisableMissionStat(float delay)
	{	
		yield return new WaitForSeconds(delay);
		// Clears the mission status line after the given delay.
		missionMonitor.missionStatString = "  ";
	}

	public void MsgUnlockNextStage(int value){
		// Unlocks Mission_15 in Chapter2. The integer argument does not affect the result.
		GameDataScript.setUnlockMission (chapterString,"Mission_15");
	}


}
