/*
 * Sets up and judges the camp mission, where any civilian death overrides everything else. Awake
 * records chapter and mission in GameDataScript and finds scene objects. Start passes the
 * description, bonus time, bonus points and enemy counts to the MissionMonitor on this GameObject,
 * hides the extraction point and sets fog. Each frame, Update checks LifeScript's civilian deaths
 * first. Next it checks whether dead plus sleeping enemies reach numOfEnemies, which sets
 * ExtractionPointScript.isExtracted, and only then does it play chase music when the player is
 * seen. MsgUnlockNextStage unlocks Mission_9.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_8_Rules : MonoBehaviour {

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;
	private bool isDocumentAcquired = false;
	
	private string chapterString = "Chapter2";
	private string missionString = "Mission_8";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private string statusString1 = "Civilians have died.\n Mission failed.";
	public static string panelString = "Mission 8\nWorkshop Camp";
	public static string descriptionStringMain = "Mission 8 - Workshop Camp\n\n" +
		"     More tanks are coming from a maintenance camp, utmost importance is given to the " + 
			"maintenance and recovery of the Panzer tanks.\n\n" +
			"     We need to disable all their maintenance and repair capabilities. " + 
			"Eliminate all hostiles in the camp and take control of the area.\n\n";
	
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1900;
	private int numOfEnemies = 4;
		
	private int numOfCivilians = 4;
	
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
		missionMonitor.missionDescriptionString = C2_Mission_8_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
		
		RenderSettings.fogDensity = 0.04f;
	}
	
	void Update ()
	{
		// One civilian death is enough. While the count stays at 1 or more, the failure text is
		// rewritten every frame and the enemy and music checks below are skipped, so four enemies
		// down after a civilian died still never sets isExtracted.
		if(LifeScript.civilianDeadCount >= 1)
		{
			// Change the objective to 
			missionMonitor.missionStatString = statusString1;
		}
		else
		{
			// For example, with 4 required, 2 dead and 2 sleeping pass the check.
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
	}
	
	private IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds (sec);
		
		Time.timeScale = 1.0f;
    }
    
    private IEnumerator DisableMissionStat(float delay) {
		// After delay seconds this writes two spaces over the status line, but while a civilian
		// death is counted Update puts the failure text back on the next frame.
		yield return new WaitForSeconds (delay);		
		missionMonitor.missionStatString = "  ";
    }
    
    public void MsgUnlockNextStage(int value)
	{
		// Unlock next Stage for the chapter and mission.
		GameDataScript.setUnlockMission(chapterString, "Mission_9"); 
	}
}
