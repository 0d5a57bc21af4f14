/*
 * Sets up and judges the tower mission. Awake records chapter and mission in GameDataScript and
 * finds scene objects. Start passes the description, bonus time, bonus points and enemy counts to
 * the MissionMonitor on this GameObject and hides the extraction point, leaving fog as it is. Each
 * frame, Update sets ExtractionPointScript.isExtracted once controlTower no longer exists, then
 * plays chase music if the player has been seen and the flag is still false. MsgUnlockNextStage
 * unlocks Mission_11.
 */
using UnityEngine;
using System.Collections;

public class C3_Mission_10_Rules : MonoBehaviour {

	public GameObject controlTower;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;
	
	private string chapterString = "Chapter3";
	private string missionString = "Mission_10";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";
	public static string panelString = "Mission 10\nAir Traffic Control";
	public static string descriptionStringMain = "Mission 10 - Air Traffic Control\n\n" +
		"     This is one of the enemy's aircraft landing zones. "
			+ " Equip TNT and destroy the ATC tower and temporarily disable their operations." +
			"\n\n" +
			"\n\n";
	
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1300;
	private int numOfEnemies = 5;
		
	private int numOfCivilians = 2;
	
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
		missionMonitor.missionDescriptionString = C3_Mission_10_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
	}
		
	void Update ()
	{
		// Unity's == also reports a destroyed object as null, so destroying the tower during play
		// ends the mission. An unassigned field would likewise count as done at once.
		if(controlTower == null)
		{
			ExtractionPointScript.isExtracted = true;
		}
		
		// This check is not in an else and runs after the tower test, so in the frame the tower
		// goes the flag is already true and no chase music starts.
		if(AgentNavMeshScript.playerSeenCount >= 1 && ExtractionPointScript.isExtracted == false)
		{
			gameMusic.setChaseMusic();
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
		GameDataScript.setUnlockMission(chapterString, "Mission_11"); 
	}
    
    
    void LateUpdate()
	{	
	}
}
