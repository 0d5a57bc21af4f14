/*
 * Sets up and judges the intel mission, whose objective here is two document objects. Awake
 * records chapter and mission in GameDataScript and finds scene objects. Start clears
 * isDocumentAcquired, passes the description, bonus time, bonus points and enemy counts to the
 * MissionMonitor on this GameObject, hides the extraction point and sets fog to 0.03. Each frame,
 * Update checks for a civilian death first, then whether both documents are inactive; if so, it
 * shows the return message and turns the extraction point on. Unlike the kill missions, this class
 * never sets ExtractionPointScript.isExtracted itself.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_9_Rules : MonoBehaviour {

	/// <summary>
	/// Both must be assigned. A document counts as taken once it is inactive in the hierarchy, so
	/// deactivating either the document itself or one of its parents has the same effect.
	/// </summary>
	public GameObject document1;
	public GameObject document2;
	
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;
	private bool isDocumentAcquired = false;
	
	private string chapterString = "Chapter2";
	private string missionString = "Mission_9";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private string statusString1 = "Intel acquired, go back to complete the mission.";
	private string statusString2 = "Civilians have died.\n Mission failed.";
	public static string panelString = "Mission 9\nMecha Tech Base";
	public static string descriptionStringMain = "Mission 9 - Mecha Tech Base\n\n" +
		"     We found the location of a base specializing in mechanized weapons. " + 
			"Reports suggest that they are building a more powerful tank, although we have no " + 
			"information where the tank is located.  " + 
			"\n\n" +
			"     Get any information you can find about the tank " + 
			"so that we know how to deal with it. " +
			"\n\n";
	
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 3700;
	private int numOfEnemies = 6;
	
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
		isDocumentAcquired = false;
		missionMonitor = gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString = C2_Mission_9_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
		
		RenderSettings.fogDensity = 0.03f;
	}
	
	void Update ()
	{
		// On a civilian death, the failure text is shown and document and music checks stop.
		if(LifeScript.civilianDeadCount >= 1)
		{
			// Change the objective to 
			missionMonitor.missionStatString = statusString2;
		}
		else
		{
			// Both documents must be gone; with one still active nothing changes. Once both are
			// gone, this block runs every frame, re-sending enableExtractionPoint and the status
			// text.
			if(!document1.activeInHierarchy && !document2.activeInHierarchy)
			{
				isDocumentAcquired = true;
				missionMonitor.missionStatString = statusString1;
				missionMonitor.enableExtractionPoint();
			}	
			
			// This runs in the same frame as the document check, so chase music still follows
			// sightings after the intel is taken.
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
		GameDataScript.setUnlockMission(chapterString, "Mission_10"); 
	}
}
