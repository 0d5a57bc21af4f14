/*
 * Sets up and judges one mission's rules. Awake records this chapter and mission as the current
 * selection in GameDataScript and looks up scene objects by name. Start copies the description,
 * time-bonus limit, bonus points and enemy counts into the MissionMonitor on this same GameObject,
 * hides the extraction point and sets fog density. Each frame, Update adds LifeScript's dead and
 * sleeping enemy counts; once they reach numOfEnemies it sets the shared
 * ExtractionPointScript.isExtracted flag, and until then it plays chase music while
 * AgentNavMeshScript reports the player seen. MsgUnlockNextStage unlocks Mission_7 of this
 * chapter.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_6_Rules : MonoBehaviour {

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0, numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;
	private bool isDocumentAcquired = false;
	
	private string chapterString = "Chapter2";
	private string missionString = "Mission_6";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private string statusString1 = "The supply train got away. \n Mission failed.";
	public static string panelString = "Mission 6\nPatrol Tank";
	public static string descriptionStringMain = "Mission 6 - Patrol Tank\n\n" +
		"     A Panzer II tank is headed at our forward base. Eliminate the tank before they " +
			"notice our current location. They are on high alert after we destroyed their " +
			"supply train. \n\n" +
			"     The weakness of the Panzer II is its slow speed and thin armor of the engine bay at the back. " + 
			"Use EMP bullets to disable movements then plan your attack.\n\n";
	
	/// <summary>
	/// These values only take effect once Start hands them to MissionMonitor, and numOfEnemies is
	/// also the threshold Update checks.
	/// </summary>
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 4300;
	private int numOfEnemies = 4;
	
	/// <summary>
	/// descriptionStringMain has to stay declared above this line. Static initializers run in
	/// textual order, so if it came later it would still be null here and the text would hold only
	/// the difficulty line.
	/// </summary>
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n";
	
	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		missMonitor = GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		
		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0)
		{
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		missionMonitor = gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString = C2_Mission_6_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
		
		RenderSettings.fogDensity = 0.04f;
	}
	
	void Update ()
	{
		// Sleeping enemies count the same as dead ones. With numOfEnemies at 4, three dead and one
		// asleep give 4, which flags the mission done.
		if(LifeScript.enemyDeadCount + LifeScript.enemySleepingCount >= numOfEnemies)
		{
			ExtractionPointScript.isExtracted = true;	
		}
		else
		{
			if(AgentNavMeshScript.playerSeenCount >= 1 && ExtractionPointScript.isExtracted == false)
			{
				gameMusic.setChaseMusic();
			}
		}
	}
	
	private IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds (sec);
		
		// WaitForSeconds runs on scaled time, so with Time.timeScale at 0.5 a sec of 1 lasts about
		// two real seconds before normal speed is restored.
		Time.timeScale = 1.0f;
    }
    
    private IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds (delay);		
		missionMonitor.missionStatString = "  ";
    }
    
    public void MsgUnlockNextStage(int value)
	{
		// Unlock next Stage for the chapter and mission.
		GameDataScript.setUnlockMission(chapterString, "Mission_7"); 
	}
}
