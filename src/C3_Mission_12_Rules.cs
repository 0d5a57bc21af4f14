/*
 * Sets up and judges the crash-site mission. Awake records chapter and mission in GameDataScript
 * and finds scene objects. Start passes the description, bonus time, bonus points and enemy counts
 * to the MissionMonitor on this GameObject and hides the extraction point. Each frame, Update
 * fails the mission if any of the four pods is gone. Otherwise it sets
 * ExtractionPointScript.isExtracted once all three bombs report isStopped, and plays chase music
 * while the player is seen and the flag is false. MsgUnlockNextStage unlocks Mission_13.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WhiteCat;

public class C3_Mission_12_Rules : MonoBehaviour {

	public GameObject pod1;
	public GameObject pod2;
	public GameObject pod3;
	public GameObject pod4;
	
	/// <summary>
	/// Each bomb must be assigned, because Update reads isStopped from all three whenever the pods
	/// are intact.
	/// </summary>
	public C4EBombScript bomb1;
	public C4EBombScript bomb2;
	public C4EBombScript bomb3;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;
	
	private string chapterString = "Chapter3";
	private string missionString = "Mission_12";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";
	public static string panelString = "Mission 12\nCrash Site";
	public static string descriptionStringMain = "Mission 12 - Crash Site\n\n" +
		"     Get to the crash site of the cargo plane as fast as possible and prevent it from self destructing and destroying all its cargo." +
			"\n\n" +
			"\n\n";
	
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1300;
	private int numOfEnemies = 2;
	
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
		missionMonitor.missionDescriptionString = C3_Mission_12_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
	}
	
	void Update ()
	{		
		// Unity treats destroyed objects as null, so losing any one of the four pods fails the
		// mission. This check comes first, so a pod lost after the bombs stopped still puts the
		// failure text up, and it is rewritten every frame.
		if(pod1==null || pod2 == null || pod3 == null || pod4 == null)
		{
			missionMonitor.missionStatString = "Cargo was destroyed\nMission failed";
		}
		else
		{					
			// All three bombs must be stopped; two stopped and one still running leave the flag
			// false.
			if(bomb1.isStopped == true && bomb2.isStopped == true && bomb3.isStopped == true)
			{
				ExtractionPointScript.isExtracted = true;
			}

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
		missionMonitor.missionStatString = "  ";
    }
    
    public void MsgUnlockNextStage(int value)
	{
		// Unlock next Stage for the chapter and mission.
		GameDataScript.setUnlockMission(chapterString, "Mission_13"); 
	}
    
    
    void LateUpdate()
	{	
	}
}
