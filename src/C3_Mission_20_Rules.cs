/*
 * Runs a mission with five civilians, one spy and a dormant demon. Awake records this chapter and
 * mission as the selected ones and caches each target's LifeScript. Start pushes the bonus time,
 * reward and enemy counts into the MissionMonitor on this object, and Update then checks the
 * targets every frame. While the demon is inactive, any civilian knocked out or killed fails the
 * mission and hides the spy, while knocking out or killing the spy moves the demon to the spy's
 * position and activates it. Once the demon's object is destroyed, the static extraction flag is
 * set.
 */
using UnityEngine;
using System.Collections;

public class C3_Mission_20_Rules : MonoBehaviour
{

	public static string panelString = "Mission 20\nThe Evil Within";

	public static string descriptionStringMain = "Mission 20 - The Evil Within\n\n" +
		"     We have an enemy spy somewhere in our medical facility. " +
			"Reports say that he may be one of the prisoners you rescued before. " +
			"Take him out before our operations gets compromised.\n\n\n\n";
	public static string descriptionString = descriptionStringMain +
			"Difficulty: * * * * *\n";

	private string chapterString = "Chapter3";
	private string missionString = "Mission_20";

	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";

	//mission objectives
	public GameObject civilian1;
	public GameObject civilian2;
	public GameObject civilian3;
	public GameObject civilian4;
	public GameObject civilian5;
	public GameObject enemySpy;
	public GameObject demonSpawn;

	private LifeScript civilian1_Life;
	private LifeScript civilian2_Life;
	private LifeScript civilian3_Life;
	private LifeScript civilian4_Life;
	private LifeScript civilian5_Life;
	private LifeScript enemySpy_Life;
	private LifeScript demonSpawn_Life;

	//mission parameters
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1300;
	private int numOfEnemies = 1;
	private int numOfMonsters = 1;
	private int numOfCivilians = 4;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	//gameObject
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;


	private void Awake()
	{
		// This is written in Awake, so the selection is in place before any Start method in the
		// scene runs.
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		mainPlayerChar = GameObject.Find ("MainPlayer").GetComponent<RpgCharachterScript> ();

		missMonitor = GameObject.Find ("MissionMonitor").GetComponent<MissionMonitor> ();

		if(GameDataScript.getMissionClearTime(chapterString,missionString) > 0)
		{
			
		}

		// Every objective field must be assigned in the Inspector, because a component is read
		// from each one here with no null check. Update later uses these cached references only
		// after testing the matching GameObject.
		civilian1_Life = civilian1.GetComponent<LifeScript>();
		civilian2_Life = civilian2.GetComponent<LifeScript>();
		civilian3_Life = civilian3.GetComponent<LifeScript>();
		civilian4_Life = civilian4.GetComponent<LifeScript>();
		civilian5_Life = civilian5.GetComponent<LifeScript>();
		enemySpy_Life = enemySpy.GetComponent<LifeScript>();
		demonSpawn_Life = demonSpawn.GetComponent<LifeScript>();
	}
	// Use this for initialization
	void Start ()
	{
		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();

		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript>();

		missionMonitor.disableExtractionPoint ();

		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
		// The chapter-complete dialog is requested only when the stored clear time for this
		// mission is zero.
		if(GameDataScript.getMissionClearTime(chapterString,missionString) == 0)
			MissionMonitor.showChapterCompleteDialog = true;

		RenderSettings.fogDensity = 0.02f;


	}
	// Update is called once per frame
	void Update ()
	{

		// A destroyed GameObject compares equal to null in Unity, so this block runs only while
		// the demon object still exists and is inactive.
		if(demonSpawn!= null)
		{
			if(!demonSpawn.activeInHierarchy)
			{
				//do mission objectives check here
				bool isFail = false;

				// Each civilian still present is checked. A civilian whose object was destroyed is
				// skipped, not counted as a failure.
				if(civilian1 != null)
				{
					if(civilian1_Life.isSleeping ||civilian1_Life.isDead)
						isFail = true;
				}
				if(civilian2 != null)
				{
					if(civilian2_Life.isSleeping ||civilian2_Life.isDead)
						isFail = true;
				}
				if(civilian3 != null)
				{
					if(civilian3_Life.isSleeping ||civilian3_Life.isDead)
						isFail = true;
				}
				if(civilian4 != null)
				{
					if(civilian4_Life.isSleeping ||civilian4_Life.isDead)
						isFail = true;
				}
				if(civilian5 != null)
				{
					if(civilian5_Life.isSleeping ||civilian5_Life.isDead)
						isFail = true;
				}
				// The return stops the spy check below from running in the same frame. A civilian
				// casualty therefore hides the spy before the demon can be spawned from it.
				if(isFail)
				{
					missionMonitor.missionStatString = "Not a spy, the real spy disappeared,\nMission failed";
					enemySpy.SetActive(false);
					return;
				}
			}

		}

		if(enemySpy != null)
		{
			// activeSelf reads only the demon's own flag. After it is set active, the move and
			// activation below are not repeated.
			if(demonSpawn != null && !demonSpawn.activeSelf)
			{
				if(enemySpy_Life.isSleeping ||enemySpy_Life.isDead)
				{
					demonSpawn.transform.position = enemySpy.transform.position;
					demonSpawn.SetActive(true);
				}
			}


		}


		// In this class the extraction flag is set only here. The return skips the chase-music
		// check from then on.
		if(demonSpawn == null)
		{
			ExtractionPointScript.isExtracted=true;
			return;
		}

		if(DemonAgentScript.playerSeenCount >= 1 && ! ExtractionPointScript.isExtracted)
		{
			gameMusic.setChaseMusic();

		}

	}
	/// <summary>
	/// WaitForSeconds counts scaled time. With timeScale at 0.5, a sec of 1 lasts about 2 real
	/// seconds before normal speed is restored.
	/// </summary>
	IEnumerator SlowMotionReturn(float sec)
	{
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1.0f;
	}

	IEnumerator DisableMissionStat(float delay)
	{

		yield return new WaitForSeconds(delay);

		// This overwrites whatever status message is showing once the delay has passed.
		missionMonitor.missionStatString = "  ";
	}


	/// <summary>
	/// The value argument is not read, so the unlocked mission is fixed.
	/// </summary>
	public void MsgUnlockNextStage(int value)
	{
		//Do stuffs on next Mission here ex. unlock on list
		GameDataScript.setUnlockMission ("Chapter4", "Mission_1");
	}
	private void LateUpdate()
	{

	}

}
