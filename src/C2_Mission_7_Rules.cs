/*
 * Sets up and judges the bridge mission. Awake records chapter and mission in GameDataScript and
 * finds scene objects by name. Start hands the description, bonus time, bonus points and enemy
 * counts to the MissionMonitor on this GameObject, hides the extraction point and sets fog.
 * Success depends only on panelTrack's height: Update sets ExtractionPointScript.isExtracted once
 * that object is below y 3, and otherwise plays chase music while the player is seen.
 * MsgUnlockNextStage unlocks Mission_8.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_7_Rules : MonoBehaviour {

	/// <summary>
	/// This must be assigned in the Inspector before play, because Update reads its position on
	/// every frame.
	/// </summary>
	public GameObject panelTrack;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0, numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;
	private bool isDocumentAcquired = false;
	
	private string chapterString = "Chapter2";
	private string missionString = "Mission_7";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private string statusString1 = "The supply train got away. \n Mission failed.";
	public static string panelString = "Mission 7\nTrain Bridge";
	public static string descriptionStringMain = "Mission 7 - Train Bridge\n\n" +
		"     The enemy have another supply train coming on a different route. There is a bridge connecting to a small village in this route. Destroy the bridge to a point beyond repair. This will ultimately " + 
			"slow down all their supply chain.\n\n"+
			"\n\n";
	
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1800;
	/// <summary>
	/// This count is only passed to MissionMonitor; Update here never compares kill counts with it.
	/// </summary>
	private int numOfEnemies = 3;
	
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
		missionMonitor.missionDescriptionString = C2_Mission_7_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
		
		RenderSettings.fogDensity = 0.04f;
	}
	
	void Update ()
	{
		// This compares the world position: a y of 2.9 counts as done, while 3.0 does not.
		if(panelTrack.transform.position.y < 3.0f)
		{
			ExtractionPointScript.isExtracted = true;
		}
		else
		{
			// This branch is reached only while the track is at or above y 3, and the music call
			// repeats on every frame the condition holds.
			if(AgentNavMeshScript.playerSeenCount >= 1 && ExtractionPointScript.isExtracted == false)
			{
				gameMusic.setChaseMusic();
			}
		}
	}
	
	private IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds (sec);
		
		Time.timeScale = 1.0f;
    }
    
    private IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds (delay);		
		// After delay seconds this writes two spaces over the status text; it relies on Start
		// having already set missionMonitor.
		missionMonitor.missionStatString = "  ";
    }
    
    public void MsgUnlockNextStage(int value)
	{
		// Unlock next Stage for the chapter and mission.
		GameDataScript.setUnlockMission(chapterString, "Mission_8"); 
	}
}
