/*
 * Runs a monster-clearing mission in fog with one civilian who must survive. Awake records the
 * current chapter and mission. Start keeps extraction disabled, sends the data to the
 * MissionMonitor and turns fog on. Each frame, a missing civilian fails the mission and stops
 * further checks, and sightings by either human or zombie agents switch to chase music. When the
 * monster death count reaches numOfMonsters, the seen count is reset and the extraction flag is
 * set.
 */
using UnityEngine;
using System.Collections;

public class Mission_6_Rules : MonoBehaviour
{
	private string chapterString = "Chapter1";
	private string missionString = "Mission_6";
	public static string panelString = "Mission 06\nTown Disturbance";
	public static string descriptionStringMain = "Mission 06 - Town Disturbance\n\n     A small town was abandoned due to unknown reason. Find out what happened and eliminate all threats. Equip weapons and pack up more ammo you may need it.\n\n";
	
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * \n";
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private int numOfEnemies;
	public GameObject zombie1;
	public GameObject zombie2;
	private int numOfExtraEnemies;
	private bool isPrisonersFree;
	public GameObject civilian1;
	
	private string statusString3 = "Civilians have died, mission failed.";
	
	private float timeSecBonusLimit = 300f;
	private int timeBonusTP = 800;
	private int numOfMonsters = 2;
	
	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Get the Mission Monitor and disable some feature
		missionMonitor = gameObject.GetComponent<MissionMonitor> ();
		// Get the MusicScript from MusicManager
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();
		
		// Disable the Extraction Point
		missionMonitor.disableExtractionPoint ();
		
		// Send the Informations to Mission Monitor
		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;

		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.04f;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Check if civilian is dead
		if (civilian1 == null)
		{
			missionMonitor.missionStatString = statusString3;
			return;
		}

		
		// Check if Player is seen
		if ((AgentNavMeshScript.playerSeenCount >= 1))
		{
			gameMusic.setChaseMusic();
		}
		
		// Zombie agents keep their own static seen count, so both counters are checked.
		if (TZombieAgentScript.playerSeenCount >= 1)
		{
			gameMusic.setChaseMusic();
		}

		
		
		// Exact equality with 2, so both monsters must be dead.
		if (LifeScript.monsterDeadCount == numOfMonsters)
		{
			AgentNavMeshScript.playerSeenCount = 0;
			
			ExtractionPointScript.isExtracted = true;
			
		}
		
	}
	
	/// <summary>
	/// Waits delay seconds of scaled time, then sets the status text to two spaces.
	/// </summary>
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	/// <summary>
	/// Unlocks Mission_7 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_7");
	}
	
}
