using UnityEngine;
using System.Collections;

public class C2_Mission_12_Rules : MonoBehaviour {

	public GameObject generalPanzer;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	//Game State.
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;

	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;

	//Mission Status
	private string chapterString = "Chapter2";
	private string missionString = "Mission_12";
	public static string panelString = "Mission 12\nCamp Liberation";
	public static string descriptionStringMain = "Mission 12 - Camp Liberation\n\n" + "     " + "The camp at Grafenwöhr is enslaving and controlling women to train as a Panzer operator. So far they produced a formidable squad and its bad for us and for the women. " + "\n\n" + "     " + "Assassinate the Male General inside the hangar tent and take control of the camp. Do not kill the 7 women soldiers they are valuable asset to us. " + "\n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n"; 

	private string statusString1 = "You killed a woman soldier.\nMission Failed.";

	//Level Rating = time, combo, accuracy, ..
	private float timeSecBonusLimit = 150;
	private int timeBonusTP = 4300;			//time TP is reward if finish mission in time limit.  (No time is limited to set 0)

	private int numOfEnemies = 7;

	/// <summary>
	/// The static ids are set in Awake so they exist before other scripts' Start methods run.
	/// </summary>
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
		
		// The MissionMonitor must sit on the same GameObject as this script.
		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();

		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();

		// There is no extraction point here. Success sets isExtracted directly.
		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;

		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;

		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		RenderSettings.fogDensity = 0.03f;
	}
	
	// Update is called once per frame
	void Update () {
		
		//Check if any woman soldier has died, mission will fail.
		if(LifeScript.enemyDeadCount >= 1){
			missionMonitor.missionStatString = statusString1;
			return;
		}

		//Assassinated the commanding General, Panzer Operator.
		if (generalPanzer == null && LifeScript.enemySleepingCount == numOfEnemies) {
			// The early return stops the chase music switch once the mission is done.
			ExtractionPointScript.isExtracted = true;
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
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// After the delay, the status text is replaced with two spaces.
	/// </summary>
	IEnumerator DisableMissionStat(float delay)
	{	
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	/// <summary>
	/// The value argument is unused. This always unlocks Mission_13.
	/// </summary>
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission (chapterString,"Mission_13");
	}
}
