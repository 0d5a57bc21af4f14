/*
 * Sets up and judges the droid-hunt mission. Awake records chapter and mission in GameDataScript
 * and finds scene objects. Start passes the description, bonus time, bonus points and the
 * single-enemy count to the MissionMonitor on this GameObject and hides the extraction point. Each
 * frame, Update sets ExtractionPointScript.isExtracted once targetDroid no longer exists, and
 * until then plays chase music while the player is seen. MsgUnlockNextStage unlocks Mission_14.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C3_Mission_13_Rules : MonoBehaviour {

	/// <summary>
	/// This must be assigned in the Inspector, because an unassigned field also reads as null and
	/// would count as a win on the first frame.
	/// </summary>
	public GameObject targetDroid;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;
	
	private string chapterString = "Chapter3";
	private string missionString = "Mission_13";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";
	public static string panelString = "Mission 13\nTin can";
	public static string descriptionStringMain = "Mission 13 - Tin Can\n\n" +
		"     One of the Machine pod got ejected and activated. The Droid is wondering around the area. " + 
			" It may not be fully battle capable but its still dangerous. Locate the Droid and eliminate it fast." +
			"\n\n" +
			"\n\n";
	
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 2100;
	private int numOfEnemies = 1;
	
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
		missionMonitor.missionDescriptionString = C3_Mission_13_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
	}
	
	void Update ()
	{		
		// Unity's == reports a destroyed object as null, so the mission ends when the droid's
		// GameObject is destroyed; merely deactivating it does not count.
		if(targetDroid == null)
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
		
		Time.timeScale = 1.0f;
    }
    
    private IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds (delay);		
		// After delay seconds this blanks the status line with two spaces. missionMonitor is only
		// set in Start, so this coroutine must not begin before Start has run.
		missionMonitor.missionStatString = "  ";
    }
    
    public void MsgUnlockNextStage(int value)
	{
		// Unlock next Stage for the chapter and mission.
		GameDataScript.setUnlockMission(chapterString, "Mission_14"); 
	}
    
    
    void LateUpdate()
	{	
	}
}
