/*
 * Runs an assassination mission built around one target, the general. Awake records the current
 * chapter and mission, and on a replay of a cleared mission it activates one extra enemy before
 * Start sends the counts to the MissionMonitor. Update checks conditions in a fixed order each
 * frame. First, the helicopter rising too high fails the mission and skips everything else. Next,
 * an alert or an attack sends the general toward the heli pad. Then, being seen turns on chase
 * music and disables extraction. Finally, the general's death enables extraction.
 */
using UnityEngine;
using System.Collections;

public class Mission_19_Rules : MonoBehaviour
{

	private string chapterString = "Chapter1";
	private string missionString = "Mission_19";
	public static string panelString = "Mission 19\nGeneral Science";
	public static string descriptionStringMain = "Mission 19 - General Science\n\n     We have located  the Colonel General responsible for the Perfect Soldier Project. He's very elusive and we may never find another opportunity again. \n\n      Infiltrate the area then Assassinate the General. Avoid detection, He might go for an escape. \n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n";
	private int truckFoundCount;
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private int numOfMonsters;
	private int numOfExtraEnemies;
	public GameObject extraEnemy1;
	private int numOfCivilians;
	private int numOfEnemiesDisabled;
	private bool isTechPoint1000Acquired;

	private string statusString1 = "Assasination Complete. \n Get to the extraction point.";
	private string statusString2 = "The General have escaped.\n Mission Failed!";
	private string statusString3 = "Allert Level Raised.\nThe Target is escaping.";

	private float timeSecBonusLimit = 120f;
	private int timeBonusTP = 3300;
	private int numOfEnemies = 10;
	private int techPointValue = 1000;

	// Main Target info
	public LifeScript generalLife;
	public AgentNavMeshScript generalAgent;
	public Transform helicopter;
	public Transform heliPadPoint;

	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		// A positive clear time means the mission was cleared before; because Awake runs before
		// Start, the incremented count (11) is what the monitor receives.
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
			extraEnemy1.SetActive (true);
			numOfEnemies++;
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

		RenderSettings.fogDensity = 0.04f;
	}

	// Update is called once per frame
	void Update ()
	{

		// If General is escaped
		if (helicopter.position.y > 60f) 
		{
			missionMonitor.missionStatString = statusString2;
			missionMonitor.disableExtractionPoint ();
			return;
		}



		// Alert Chase General
		if ((generalAgent.soundAllertLevel == 2) || generalLife.isAttacked)
		{
			missionMonitor.missionStatString = statusString3;
			// noAttacking works as a one-time latch: it is set to true at the end of this block,
			// so the setup below runs on the first alerted frame and later frames skip it while it
			// stays true.
			if (!generalAgent.noAttacking)
			{
				// reset isAttacked
				generalLife.isAttacked = false;

				// Set allet chase variables
				generalAgent.patrolWait = 3; // seconds
				generalAgent.patrolWaitCount = 0; 
				generalAgent.isSoundDetected = false;
				generalAgent.agent.speed = 3;
				generalAgent.isPatroling = true;
				generalAgent.noLooking = true;

				generalAgent.noAttacking = true;

				// Set Generals Patrol point to Heli Point
				generalAgent.originPatrolPoint = heliPadPoint;
				generalAgent.patrolPoint2 = heliPadPoint;
			}
		}

		// Check if General or Enemies is Chasing Player
		if ((AgentNavMeshScript.playerSeenCount >= 1))
		{
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint ();
		}
		
		// Checked last, so on a frame where the general is dead and the player is still seen,
		// extraction is first disabled by the chase check above and then enabled again here.
		if (generalLife.isDead)
		{
			missionMonitor.missionStatString = statusString1;
			
			missionMonitor.enableExtractionPoint ();
			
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
	/// Unlocks Mission_20 in the same chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Mission_20");
	}

}
