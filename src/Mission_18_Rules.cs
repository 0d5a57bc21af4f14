/*
 * Runs the rules for a one-monster mission. Awake records this chapter and mission as the current
 * selection. Start hands the description, time bonus and enemy counts to the MissionMonitor on the
 * same object and keeps extraction disabled. Update then polls static counters on other scripts
 * each frame. Chase music plays while the monster's seen count is higher than the monster death
 * count. Once the death count reaches numOfMonsters, the music returns to normal, the shared seen
 * count is reset and ExtractionPointScript.isExtracted is set.
 */
using UnityEngine;
using System.Collections;

public class Mission_18_Rules : MonoBehaviour
{

	private string chapterString = "Chapter1";
	private string missionString = "Mission_18";
	public static string panelString = "Mission 18\nFat Wehrmacht";
	public static string descriptionStringMain = "Mission 18 - Fat Wehrmacht\n\n     A huge mutant was spotted at the town. This may be the last of them but this one is different from what we have encountered before. This is a more powerful and more intelligent than the others. Eliminate this threat. \n\n";

	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n";
	private int truckFoundCount;
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private int numOfExtraEnemies;
	private int numOfEnemiesDisabled;
	private bool isTechPoint1000Acquired;

	private float timeSecBonusLimit = 180f;
	private int timeBonusTP = 3300;
	private int numOfEnemies = 1;
	private int numOfMonsters = 1;
	private int numOfCivilians = 1;
	private int techPointValue = 1000;

	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		if (GameDataScript.getMissionClearTime(chapterString, missionString) > 0)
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

		RenderSettings.fogDensity = 0.05f;
	}

	// Update is called once per frame
	void Update ()
	{
		// Comparing against the death count ends the chase once the monster is down: with a seen
		// count of 1 and no deaths, 1 > 0 keeps chase music on, and after the kill 1 > 1 fails.
		if (FatJoeZombieScript.playerSeenCount > LifeScript.monsterDeadCount)
		{
			gameMusic.setChaseMusic ();
			missionMonitor.disableExtractionPoint ();
		}
		
		// Exact equality with numOfMonsters (1), so this branch runs on every frame after the
		// single kill.
		if (LifeScript.monsterDeadCount == numOfMonsters)
		{
			gameMusic.setGameMusic (gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
			
			// This file never calls enableExtractionPoint; the mission's extraction flag is set
			// directly here instead.
			ExtractionPointScript.isExtracted = true;

		}
	}

	/// <summary>
	/// Waits delay seconds of scaled game time, then replaces the mission status text with two
	/// spaces.
	/// </summary>
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	/// <summary>
	/// Unlocks Mission_19 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_19");
	}

}
