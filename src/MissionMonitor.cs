/*
 * Runs one mission's ending and its top HUD. Start zeroes the static counters shared with other
 * scripts and the result screen. Update then watches each frame for a failed objective, the
 * player's death or extraction. A fail or a death hides the HUD after one second and shows the
 * fail dialog after four. Extraction waits 20 frames, hides the HUD and, three seconds later,
 * shows the result dialog, saves stats and later pauses time. GameDataScript.isEndGame marks that
 * an outcome has been taken; once it is set, no other outcome is started and the timer stops.
 */
using UnityEngine;
using System.Collections;

public class MissionMonitor : MonoBehaviour {
	
	
	
	public GameObject extractionPointObj;
	public GameObject missionFailedDialog;
	public GameObject resultDialog;
	public GameObject screenControls;
	
	public tk2dTextMesh missionDescrText;
	public bool isMissionComplete;
	/// <summary>
	/// Once true, Update skips the stat text refresh (after the first fail frame), the death and
	/// extraction checks and the timer.
	/// </summary>
	public bool isMissionFail;
	/// <summary>
	/// Makes the fail sequence start only once, whichever of the two fail paths reaches it first.
	/// </summary>
	public bool isFailDialogON;
	public bool isMissionSuccess;
	/// <summary>
	/// Seconds since level load minus cutsceneTime. It is frozen once the mission ends and is read
	/// by the result screen and the best-time save.
	/// </summary>
	public float elapsedTime;
	public string failString;
	/// <summary>
	/// Shown in the top HUD only when longer than one character; otherwise that text is cleared.
	/// </summary>
	public string missionStatString = string.Empty;
	/// <summary>
	/// Copied into missionDescrText only when the mission fails.
	/// </summary>
	public string missionDescriptionString = string.Empty;

	private GameObject gearsPanel;
	private GameObject topHud;
	private tk2dTextMesh timerText;
	private tk2dTextMesh missionStatText;
	private ExtractionPointScript extractionScript;
	private MusicScript gameMusic;
	private GameObject defuseDialog;
	private GameObject armorDialog;

	/// <summary>
	/// Read by MissionResultDialog: a clear time above zero and at most this many seconds earns
	/// timeBonusTP.
	/// </summary>
	public float timeSecBonusLimit;
	public int timeBonusTP;
	/// <summary>
	/// The result screen's no-kill and stealth bonuses use only this count, with tiers above 0 and
	/// above 3; numOfExtraEnemies is only added to the displayed total.
	/// </summary>
	public int numOfEnemies;
	public int numOfExtraEnemies;

	/// <summary>
	/// Frames to wait after extraction before ending; Update takes one off per frame, so at 60
	/// frames per second the wait is about a third of a second.
	/// </summary>
	private int missionCompleteDelayCount = 20;

	//for mission results 
	public static int playerTotalSeenCount = 0;
	/// <summary>
	/// Kept static so other scripts and the result screen read them without a reference; Start
	/// resets them each mission because statics outlive scene loads.
	/// </summary>
	public static int playerTotalTranq;
	public static  int playerTotalEnemyKills;
	public static  int playerTotalZombieKills;
	public static int playerTotalDogKills;
	public static int playerTotalCivilianKills;
	public static  int playerEMPHits;
	public static int playerMeleeSleepHits;
	public static int playerBombPlanted;
	public static int playerGunShots;
	/// <summary>
	/// Time spent in cutscenes, subtracted from time since level load so it does not count toward
	/// the clear time.
	/// </summary>
	public static float cutsceneTime;
	public static bool showChapterCompleteDialog;
	/// <summary>
	/// Set by savePlayerStats, read by MissionResultDialog.Start to mark a new best time.
	/// </summary>
	public static bool isNewBestTime;

	/// <summary>
	/// Caches scene objects by name and by root path. GameObject.Find only finds active objects, so
	/// these must be active at Awake; the cached references stay usable after DisableGameHud
	/// deactivates them. All except armorDialog are used without a null check.
	/// </summary>
	void Awake(){
		extractionScript = extractionPointObj.GetComponent<ExtractionPointScript> ();
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript>();
		defuseDialog =GameObject.Find ("/HUDCamera/BOMBDEFUSALDialog/");
		gearsPanel = GameObject.Find("/HUDCamera/gearsPanel/");
		topHud = GameObject.Find("/HUDCamera/topHUD/");
		armorDialog = GameObject.Find("HUDArmorPlayer");
		timerText = GameObject.Find("/HUDCamera/topHUD/TimeText/").GetComponent<tk2dTextMesh>();
		missionStatText =  GameObject.Find("/HUDCamera/topHUD/MissionStatText").GetComponent<tk2dTextMesh>();
	}

	// Use this for initialization
	void Start () {	
		// Static flags and counters from many scripts are reset here, in Start, so values left
		// over from a previous mission or retry do not leak into this one.
		GameDataScript.isEndGame = false;
		ExtractionPointScript.isExtracted = false;
		WayPointOScript.totalWaypointReached = 0;
		AgentNavMeshScript.playerSeenCount = 0;
		AgentNavMeshScript.civilianSeenCount = 0;
		TZombieAgentScript.playerSeenCount = 0;
		BigCatAgentScript.playerSeenCount = 0;
		DemonAgentScript.playerSeenCount = 0;
		FatJoeZombieScript.playerSeenCount = 0;
		LifeScript.isPlayerOnPursuit = false;
		C4EBombScript.gazTankExplosionsCount = 0;
		cutsceneTime = 0;


		//statistics object
		playerTotalSeenCount = 0;
		playerTotalTranq = 0;
		playerTotalEnemyKills = 0;
		playerTotalZombieKills = 0;
		playerTotalDogKills = 0;
		playerTotalCivilianKills = 0;
		playerEMPHits = 0;
		playerMeleeSleepHits = 0;
		playerBombPlanted = 0;
		playerGunShots = 0;

		//kill count keep track
		LifeScript.enemySleepingCount = 0;
		LifeScript.enemyDeadCount = 0;
		LifeScript.monsterDeadCount= 0;
		LifeScript.civilianSleepingCount = 0;
		LifeScript.civilianDeadCount = 0;
		LifeScript.dogSleepingCount = 0;
		LifeScript.dogDeadCount = 0;
		MachineLifeScript.enemyTankCount = 0;
		MachineLifeScript.enemyVehicleCount = 0;

		missionStatString = string.Empty;


		missionDescriptionString = string.Empty;
		missionDescrText.text = string.Empty;

		showChapterCompleteDialog = false;
		isNewBestTime = false;


		GoogleAdmobAds.HideBannerAd();

		// Only these three chapter names get the fixed grey ambient light; other chapters keep the
		// scene's own setting.
		if(GameDataScript.selectedChapterString.Equals("Training")
		   || GameDataScript.selectedChapterString.Equals("Chapter1") 
		   || GameDataScript.selectedChapterString.Equals("Chapter2") )
		{
			RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.4f);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
		if (!GameDataScript.isEndGame) {

			// A failed objective ends the mission only while the player is alive and the player
			// object is on layer 10; otherwise control falls through to the death check.
			if (isMissionFail && !GameDataScript.mainPlayer.GetComponent<LifeScript>().isDead && GameDataScript.mainPlayer.layer == 10) {

				if (!isFailDialogON) {
					missionDescrText.text = missionDescriptionString;
					StartCoroutine (DisableGameHud (1.0f));
					StartCoroutine (ShowFailDialog (4.0f));
					extractionScript.enableExtraction (false);

					isFailDialogON = true;

					GoogleAdmobAds.ShowBannerAd();
					GameDataScript.isEndGame = true;
				} 

				// Returning every frame of the fail state skips the stat text and the timer, so
				// the clock stops at the moment of failure.
				return;
			}
			

			// A stat string longer than one character springs in from 0.3 scale each time it
			// changes.
			if(missionStatString.Length > 1)
			{
				if(missionStatText.text != missionStatString)
				{
					missionStatText.text = missionStatString;
					missionStatText.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
					iTween.ScaleTo(missionStatText.gameObject, iTween.Hash("x", 1, "y", 1,"easetype", "spring",  "time", 0.5f, "islocal", true, "ignoretimescale", true));
				}
			}else
			{
				// A one-character or empty stat string clears the HUD text instead.
				missionStatText.text = string.Empty;
			}
		}

		//if mission is failed, then the followings does not have to be executed
		if (isMissionFail) {
			return;
		} 

		// Death is checked before extraction, so a player who dies on the extraction frame fails
		// the mission; once the mission has ended, a death changes nothing.
		if (GameDataScript.mainPlayer.GetComponent<LifeScript>().isDead) {
			// The isEndGame check keeps a death after a successful extraction from also showing
			// the fail dialog.
			if (!isFailDialogON && !GameDataScript.isEndGame) {
				GameDataScript.isEndGame = true;
				missionDescrText.text = missionDescriptionString;
				StartCoroutine (DisableGameHud (1.0f));
				StartCoroutine (ShowFailDialog (4.0f));
				extractionScript.enableExtraction (false);

				isFailDialogON = true;

				GoogleAdmobAds.ShowBannerAd();
			} 
			
			return;
		} else if (ExtractionPointScript.isExtracted && !GameDataScript.isEndGame
				&& !GameDataScript.mainPlayer.GetComponent<LifeScript>().isDead) {
			
			//do a bit of delay to check on finish
			if(missionCompleteDelayCount == 0)
			{
				StartCoroutine (DisableGameHud (1.0f));
				StartCoroutine (ShowResultDialog (3.0f));
				extractionScript.enableExtraction (false);
				
				GameDataScript.isEndGame = true;
				// Delivered to components on this same object. By default SendMessage logs an
				// error if none of them has MsgUnlockNextStage.
				gameObject.SendMessage("MsgUnlockNextStage", 0);
				
				GoogleAdmobAds.ShowBannerAd();
			}else{
				missionCompleteDelayCount --;
			}

		}


		if (!GameDataScript.isEndGame) {
			// Example: 95 s since level load with 15 s of cutscenes gives 80 s, shown as 01:20.0.
			elapsedTime = Time.timeSinceLevelLoad - cutsceneTime;
			
			timerText.text = getTimerString(elapsedTime);
		}


	}

	/// <summary>
	/// The result dialog is activated first, and savePlayerStats runs in the same step. Start of
	/// the newly active MissionResultDialog runs later, before its first Update, so isNewBestTime
	/// and the saved totals are already set when the dialog reads them.
	/// </summary>
	System.Collections.IEnumerator ShowResultDialog(float delaySec) {
		yield return new WaitForSeconds (delaySec);

		resultDialog.SetActive (true);
		gameMusic.playMissionSuccess ();

		resultDialog.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		iTween.ScaleTo (resultDialog, iTween.Hash ("x", 1, "y", 1, "easetype", "spring", "time", 0.5f, "islocal", true, "ignoretimescale", true));

		// The coroutine only waits here, so savePlayerStats below runs at once. Five scaled
		// seconds later, time is frozen.
		StartCoroutine (PauseGameAfter (5f));
		savePlayerStats (true);

	}

	System.Collections.IEnumerator ShowFailDialog(float delaySec) {
		yield return new WaitForSeconds (delaySec);

		missionFailedDialog.SetActive (true);
		missionFailedDialog.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		iTween.ScaleTo (missionFailedDialog, iTween.Hash ("x", 1, "y", 1, "easetype", "spring", "time", 0.5f, 
		                                                          "islocal", true, "ignoretimescale", true));
	}

	/// <summary>
	/// Setting timeScale to 0 stops scaled time; the dialog tweens use ignoretimescale so they
	/// still animate.
	/// </summary>
	System.Collections.IEnumerator PauseGameAfter(float delaySec) {
		yield return new WaitForSeconds (delaySec);
		
		Time.timeScale = 0.0f;
		
	}

	/// <summary>
	/// Hides the gear panel, top HUD, defuse dialog, the optional armor HUD and the on-screen
	/// controls, and sets the global flag that turns control functions off.
	/// </summary>
	System.Collections.IEnumerator DisableGameHud(float delaySec) {
		yield return new WaitForSeconds (delaySec);

		gearsPanel.SetActive (false);
		topHud.SetActive (false);
		defuseDialog.SetActive (false);
		if(armorDialog != null)
			armorDialog.SetActive (false);

		RpgCharacterControlScript controls = screenControls.GetComponent<RpgCharacterControlScript>();

		GameDataScript.isControlFunctionsOff = true;
		controls.hideControls();

	}

	public void disableExtractionPoint()
	{
		extractionScript.enableExtraction (false);
	}

	/// <summary>
	/// Ignored once the mission has ended, so extraction cannot be re-enabled after a fail or
	/// success.
	/// </summary>
	public void enableExtractionPoint()
	{
		if (!GameDataScript.isEndGame) {
			extractionScript.enableExtraction (true);
		}
	}


	/// <summary>
	/// Only mission 1 adds a rules component; any other value does nothing.
	/// </summary>
	void LoadSelectedMission(int mission)
	{

		if (mission == 1) {
			gameObject.AddComponent<Mission_3_Rules>();
		}

	}

	/// <summary>
	/// Saves ammo, bombs, life and battery. It then copies LifeScript's counts into the static
	/// totals before adding this run's counts to the lifetime counters, records the clear time when
	/// the mission was completed, stamps regeneration start times for anything below maximum, and
	/// commits. The parameter shadows the isMissionComplete field.
	/// </summary>
	public void savePlayerStats(bool isMissionComplete){


		GameDataScript.setGUN1_TotalAmmo (GameDataScript.gun1bulletSetting.remainingBullets);
		GameDataScript.setGUN1_Tranq_TotalAmmo (GameDataScript.gun1bulletSetting.remainingTranq);
		GameDataScript.setGUN2_TotalAmmo (GameDataScript.gun2bulletSetting.remainingBullets);
		GameDataScript.setGUN3_TotalAmmo (GameDataScript.gun3bulletSetting.remainingBullets);
		GameDataScript.setTotalBombs (GameDataScript.gearRemainingBomb);
		Debug.Log("GUN1 " + GameDataScript.gun1bulletSetting.remainingBullets);
		Debug.Log("GUN1 TRANQ " + GameDataScript.gun1bulletSetting.remainingTranq);
		Debug.Log("GUN2 " + GameDataScript.gun2bulletSetting.remainingBullets);
		Debug.Log("GUN3 " + GameDataScript.gun3bulletSetting.remainingBullets);
		Debug.Log("BOMB " + GameDataScript.gearRemainingBomb);

		GameDataScript.setRemainingLife ((int)GameDataScript.mainPlayer.GetComponent<LifeScript>().remainingLife);
		GameDataScript.setRemainingBattery ((int)GameDataScript.mainPlayer.GetComponent<PlayerBatteryGuageScript>().remainingCharge)	;

		// These three statics are overwritten from LifeScript here, so any value they held before
		// is replaced.
		playerTotalTranq = LifeScript.enemySleepingCount;
		playerTotalEnemyKills = LifeScript.enemyDeadCount;
		playerTotalZombieKills = LifeScript.monsterDeadCount;





		//add the variables to present gameplay counter
		GameDataScript.addNumOfMeleeStuns (playerMeleeSleepHits);
		GameDataScript.addNumOfTranqShots (playerTotalTranq);
		GameDataScript.addNumOfEnemyKills (playerTotalEnemyKills);
		GameDataScript.addNumOfZombieKills (playerTotalZombieKills);
		GameDataScript.addNumOfBombsPlanted (playerBombPlanted);
		GameDataScript.addNumOfEMPHits (playerEMPHits);
	

		if (isMissionComplete) {

			// The returned flag is what the result screen shows as a new best time.
			isNewBestTime = GameDataScript.setMissionClearTime (elapsedTime);
			Debug.Log("Elapsed Time " + elapsedTime);

		}

		// Life is truncated to int before the compare, so 99.6 against a maximum of 100 counts as
		// below maximum and starts regeneration.
		if ((int)GameDataScript.mainPlayer.GetComponent<LifeScript>().remainingLife < GameDataScript.getMaxLife()) {
			GameDataScript.setRegenStartTime (GameDataScript.getCurrentTimeSec ());	//set to seconds since start of day
		}

		if ((int)GameDataScript.mainPlayer.GetComponent<PlayerBatteryGuageScript>().remainingCharge < 
		    GameDataScript.getMaxBattery()) {
			GameDataScript.setBattRegenStartTime (GameDataScript.getCurrentTimeSec ());
		}

		//finally commit the saved data
		GameDataScript.SavePlayerPrefsCommit();

		
	}

	public int getPlayerRemainingLife()
	{
		// The cast truncates, so 99.7 remaining life reads 99; the result screen's life bonus
		// compares these truncated values.
		return (int)GameDataScript.mainPlayer.GetComponent<LifeScript>().remainingLife;
	}

	public int getPlayerTotalLife()
	{
		return (int)GameDataScript.mainPlayer.GetComponent<LifeScript>().life;
	}

	public void disableAllHUD()
	{
		// Hides the HUD through the same coroutine with no delay.
		StartCoroutine (DisableGameHud (0.0f));
	}



	/// <summary>
	/// Returns the tech points earned by achievements newly unlocked in this call. Each achievement
	/// is locally marked as unlocked, so its points are credited only once, here. The caller only
	/// shows the returned sum.
	/// </summary>
	public int CheckAchievements()
	{

		// Thresholds are compared against the lifetime totals in GameDataScript, which
		// savePlayerStats has already increased for this mission. Example: 8 saved melee stuns
		// plus 3 this run gives 11, which passes the 10 threshold for 1000 points. Both melee
		// tiers can unlock in one call, for 11000.
		int totalAchvTechPoints = 0;
		int totalMeleeStunned = GameDataScript.getNumOfMeleeStuns ();
		if (totalMeleeStunned >= 10 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_MELEE_STUNS_1")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_MELEE_STUNS_1");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_MELEE_STUNS_1");
			GameDataScript.creditTechPoints(1000);
			totalAchvTechPoints += 1000;
		}

		int totalTranqShots = GameDataScript.getNumOfTranqShots ();
		if (totalTranqShots >= 10 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_TRANQ_SHOTS_1")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_TRANQ_SHOTS_1");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_TRANQ_SHOTS_1");
			GameDataScript.creditTechPoints(1000);
			totalAchvTechPoints += 1000;
		}

		int totalEnemyKills = GameDataScript.getNumOfEnemyKills ();
		if (totalEnemyKills >= 20 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_ENEMY_KILLS")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_ENEMY_KILLS");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_ENEMY_KILLS");
			GameDataScript.creditTechPoints(2000);
			totalAchvTechPoints += 2000;
		}

		int totalZombieKills = GameDataScript.getNumOfZombieKills ();
		if ( totalZombieKills >= 20 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_ZOMBIE_KILLS")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_ZOMBIE_KILLS");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_ZOMBIE_KILLS");
			GameDataScript.creditTechPoints(2000);
			totalAchvTechPoints += 2000;
		}

		// Read after the credits above, so achievement points granted earlier in this same call
		// count toward the 1,000,000 threshold.
		int totalTechPoints = GameDataScript.getOverallTechPoints ();
		if  (totalTechPoints >= 1000000 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_TECH_POINTS")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_TECH_POINTS");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_TECH_POINTS");
			GameDataScript.creditTechPoints(5000);
			totalAchvTechPoints += 5000;
		}

		int totalBombPlanted = GameDataScript.getNumOfBombsPlanted ();
		if (totalBombPlanted >= 20 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_BOMBS_PLANTED")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_BOMBS_PLANTED");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_BOMBS_PLANTED");
			GameDataScript.creditTechPoints(3000);
			totalAchvTechPoints += 3000;
		}

		int totalEMPHit = GameDataScript.getNumOfEMPHits ();
		if (totalEMPHit >= 100 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_EMP_HITS")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_EMP_HITS");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_EMP_HITS");
			GameDataScript.creditTechPoints(3000);
			totalAchvTechPoints += 3000;
		}

		if (GameDataScript.getUnlockedArmor (3) && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_ARMOR_3")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_ARMOR_3");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_ARMOR_3");
			GameDataScript.creditTechPoints(5000);
			totalAchvTechPoints += 5000;
		}

		if (GameDataScript.getUnlockedArmor (2) && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_ARMOR_2")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_ARMOR_2");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_ARMOR_2");
			GameDataScript.creditTechPoints(5000);
			totalAchvTechPoints += 5000;
		}

		if (totalMeleeStunned >= 100 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_MELEE_STUNS_2")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_MELEE_STUNS_2");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_MELEE_STUNS_2");
			GameDataScript.creditTechPoints(10000);
			totalAchvTechPoints += 10000;
		}
		
		
		if (totalTranqShots >= 500 && !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_TRANQ_SHOTS_2")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_TRANQ_SHOTS_2");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_TRANQ_SHOTS_2");
			GameDataScript.creditTechPoints(10000);
			totalAchvTechPoints += 10000;
		}
		

		// Training counts as complete once the stored clear time for that mission is above zero.
		if (GameDataScript.getMissionClearTime ("Training", "Training_13") > 0 &&
		    !GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_TRAINING_COMPLETE")) {
			GameManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_TRAINING_COMPLETE");
			GameDataScript.setAchievementUnlocked("ACHIEVEMENT_ID_TRAINING_COMPLETE");
			GameDataScript.creditTechPoints(5000);
			totalAchvTechPoints += 5000;
		}

		return totalAchvTechPoints;
	}


	public static string getTimerString(float timerSec)
	{
		// Rounded to the tenth shown first, so 119.96 reads 02:00.0.
		timerSec = Mathf.Round(timerSec * 10f) / 10f;
		// Example: 80.0 s gives minute 1 and sec (1.3333 − 1) × 60 = 20.0, which prints as
		// 01:20.0.
		int minute = ((int)timerSec) / 60;
		float sec = (timerSec/60.0f - minute)*60.0f;
		
		// The format "00.0" pads to two digits and one decimal, so 5.5 s prints as 05.5.
		return minute.ToString("00") + ":" + sec.ToString("00.0");
	}


	

}
