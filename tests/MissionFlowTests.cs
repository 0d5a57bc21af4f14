/*
 * Drives the game through its scenes as a player would and checks what each mission flow leaves
 * behind. It covers mission selection, the monitor's end states, HUD and pad controls, and the
 * per-mission rules. Each test builds on GameTest helpers. PlayMission, Seconds, Engine.Step and
 * Restart advance or reset the game, and Kit finds, reads and taps objects by scene path. Much of
 * what is checked lives in static fields and PlayerPrefs, which persist across scenes within a
 * test. Restart is used to show which of that state survives a relaunch.
 */
using System;
using System.Linq;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

public class MissionSelectTests : GameTest
{
	/// <summary>
	/// Scene path prefix of the scrolling list that holds one panel per mission, named "panel-" +
	/// chapter + "-" + mission.
	/// </summary>
	const string Content = "/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/";

	[Fact]
	public void TheChaptersPanelsSelectUnlockedMissionsAndRememberTheLastOne()
	{
		Engine.LoadScene("MainScene");
		Engine.Step();
		// The chapter must be chosen before MissionSelectScene loads, because the list is built
		// from it.
		GameDataScript.selectedChapterString = "Training";
		GameDataScript.setUnlockMission("Training", "Training_2");
		// Clear-time keys join chapter and mission with no separator, so this key is Training plus
		// Training_2; 65.5 s is later shown as 01:05.5.
		PlayerPrefs.SetFloat("MissionClearTime_TrainingTraining_2", 65.5f);
		Engine.LoadScene("MissionSelectScene");
		// After 3.5 s the scene has opened its interstitial ad.
		Seconds(3.5f);
		Assert.True(GoogleMobileAds.Api.InterstitialAd.Latest.Open);

		// The Training chapter lists exactly 20 mission panels.
		Assert.Equal(20, Kit.Get(Content).transform.Cast<Transform>().Count(t => t.name.StartsWith("panel-Training-Training_")));
		Assert.NotNull(Kit.Get(Content + "panel-Training-Training_1/Circle/selectionBubble"));
		// With nothing picked yet, Training_1 is selected; it has no stored clear time, so its
		// time shows as --:--.-.
		Assert.EndsWith("Time Completed: ( --:--.- )", Kit.TextOf("/Main Camera/HUDCamera/DesBackground/desText"));
		// Only the cleared mission shows its check; the locked one shows its lock.
		Assert.NotNull(GameObject.Find(Content + "panel-Training-Training_2/check"));
		Assert.Null(GameObject.Find(Content + "panel-Training-Training_1/check"));
		Assert.Null(GameObject.Find(Content + "panel-Training-Training_3/check"));
		Assert.NotNull(GameObject.Find(Content + "panel-Training-Training_3/lock"));

		Kit.Tap(Content + "panel-Training-Training_3");
		// Tapping a locked panel only plays the error sound; the selected mission stays
		// Training_1.
		Assert.Equal("error", Kit.Get(Content + "panel-Training-Training_3").GetComponent<tk2dUISoundItem>().Played.Last());
		Assert.Equal("Training_1", GameDataScript.selectedMissionString);

		Kit.Tap(Content + "panel-Training-Training_2");
		Seconds(0.5f);
		Assert.Equal("Training_2", GameDataScript.selectedMissionString);
		Assert.StartsWith(Training_2_Rules.descriptionString, Kit.TextOf("/Main Camera/HUDCamera/DesBackground/desText"));
		Assert.EndsWith("Time Completed: ( 01:05.5 )", Kit.TextOf("/Main Camera/HUDCamera/DesBackground/desText"));

		// The selection must survive a restart: after reloading, the bubble sits on Training_2,
		// the last one picked.
		QuitAndRestart();
		GameDataScript.selectedChapterString = "Training";
		Engine.LoadScene("MissionSelectScene");
		Engine.Step();
		Assert.NotNull(GameObject.Find(Content + "panel-Training-Training_2/Circle/selectionBubble"));
	}
}

public class MissionMonitorTests : GameTest
{
	const string Hud = "/HUDCamera";

	static GameObject Player { get { return GameDataScript.mainPlayer; } }

	[Fact]
	public void ExtractionEndsTheMissionWithItsResultsAndSavesThem()
	{
		KeyControls.isHardwareKeysEnabled = true;
		MissionMonitor monitor = PlayMission("Training", "Training_1");
		// Elapsed time leaves out the cutscene: 4 s of play minus the 2 s cutscene gives the 2.0 s
		// checked next, to one decimal.
		MissionMonitor.cutsceneTime = 2f;
		Seconds(4f);
		Assert.Equal(2f, monitor.elapsedTime, 1);
		Assert.Equal("00:02.0", Kit.TextOf(Hud + "/topHUD/TimeText"));

		// A soldier spotted him: the last known position is the player of this mission.
		AgentNavMeshScript.targetLastKnownPosition = Player.transform;
		Player.transform.position = new Vector3(0, 0, 13);
		// Two steps at the extraction spot are enough to extract, but the mission only ends after
		// a delay of more than 17 and at most 23 steps.
		Engine.Step(2);
		Assert.True(ExtractionPointScript.isExtracted);
		Engine.Step(15);
		Assert.False(GameDataScript.isEndGame);
		Engine.Step(6);
		Assert.True(GameDataScript.isEndGame);
		// Success unlocks the next training mission.
		Assert.False(GameDataScript.getLockedMission("Training", "Training_2"));
		Seconds(1.1f);
		// The top HUD is removed about a second after the end, and the result dialog is active two
		// seconds later.
		Assert.False(GameObject.Find(Hud + "/topHUD") != null);
		Seconds(2f);
		Assert.True(Kit.Get(Hud + "/RESULTDialog").activeSelf);
		Assert.Contains(GameObject.Find("GameMusic").audio.OneShots, clip => clip.name == "missionComplete");
		Assert.Equal("TRAINING 01", Kit.TextOf(Hud + "/RESULTDialog/missionNum"));
		Assert.StartsWith("(BEST TIME) (00:02.", Kit.TextOf(Hud + "/RESULTDialog/timeBonus"));
		Assert.Equal("300  TP", Kit.TextOf(Hud + "/RESULTDialog/totalTP"));
		// The player starts with 3000 points, so the 300 shown on the dialog brings the balance to
		// 3300.
		Assert.Equal(3300, GameDataScript.getRemainingTechPoints());
		Assert.InRange(GameDataScript.getMissionClearTime("Training", "Training_1"), 2f, 2.5f);
		Seconds(5.1f);
		// Once the result has shown for a while the game is frozen, and tapping Next must bring
		// timeScale back to 1.
		Assert.Equal(0f, Time.timeScale);

		Kit.Tap(Hud + "/RESULTDialog/NextButton");
		Engine.Step();
		Assert.Equal("MissionSelectScene", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		// The next mission's controls are on, and its soldiers, facing away, don't chase the player seen before.
		monitor = PlayMission("Training", "Training_2");
		// The soldier faces -x, away from the player walking along +z, so he can only chase
		// through the stale last-known position.
		AgentNavMeshScript soldier = Mission.Soldier("AI_Enemy_1", new Vector3(-10, 0, 5));
		soldier.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		// Axis 1 held at +1 walks the player along +z; two seconds take him past z = 5.
		InputManager.SetJoystickAxis(1, 1f);
		Seconds(2f);
		InputManager.SetJoystickAxis(1, 0f);
		// The last mission's cutscene time is not taken off this one's.
		Assert.Equal(2f, monitor.elapsedTime, 0);
		Assert.True(Player.transform.position.z > 5f);
		Assert.False(soldier.isOnAlertPursuit);
		// The clear time still reads back after a restart, so ending the mission must have saved
		// it.
		Restart();
		Assert.InRange(GameDataScript.getMissionClearTime("Training", "Training_1"), 2f, 2.5f);
	}

	[Fact]
	public void ThePlayersDeathOrAFailedMissionShowsTheFailedDialog()
	{
		KeyControls.isHardwareKeysEnabled = true;
		PlayMission("Training", "Training_1");
		// Damage far above any life kills the player at once.
		Player.SendMessage("MeleeHitStrong", 100000f);
		Seconds(1.1f);
		Assert.False(Kit.Get(Hud + "/topHUD").activeSelf);
		Assert.True(GameDataScript.isControlFunctionsOff);
		Seconds(3f);
		Assert.True(Kit.Get(Hud + "/FAILEDDialog").activeSelf);
		Assert.Equal("heartBeat", GameObject.Find("GameMusic").audio.clip.name);
		// A failed mission unlocks nothing.
		Assert.True(GameDataScript.getLockedMission("Training", "Training_2"));

		MissionMonitor monitor = PlayMission("Training", "Training_1");
		// Setting the fail flag directly must take the same path to the failed dialog as a death.
		monitor.isMissionFail = true;
		Seconds(4.1f);
		Assert.True(Kit.Get(Hud + "/FAILEDDialog").activeSelf);
		Assert.True(GameDataScript.isEndGame);

		// Killed once the mission is won, the result stands alone.
		PlayMission("Training", "Training_1");
		// Reaching the extraction point ends the mission within half a second; a later death must
		// not replace the result dialog.
		Player.transform.position = new Vector3(0, 0, 13);
		Seconds(0.5f);
		Assert.True(GameDataScript.isEndGame);
		Player.SendMessage("MeleeHitStrong", 100000f);
		Seconds(4.1f);
		Assert.True(Kit.Get(Hud + "/RESULTDialog").activeSelf);
		Assert.False(Kit.Get(Hud + "/FAILEDDialog").activeSelf);
	}

	[Fact]
	public void EnemiesDownOpenExtractionBeingSeenClosesItAndAReplayAddsTheExtraEnemy()
	{
		// A stored clear time makes this a replay, which is the case where the extra enemy is
		// active.
		PlayerPrefs.SetFloat("MissionClearTime_Chapter1Mission_1", 100f);
		MissionMonitor monitor = PlayMission("Chapter1", "Mission_1");
		Assert.True(((GameObject)typeof(Mission_1_Rules).GetField("extraEnemy1").GetValue(monitor.GetComponent<Mission_1_Rules>())).activeSelf);
		// One soldier seeing the player switches the music to the chase track and keeps extraction
		// closed.
		AgentNavMeshScript.playerSeenCount = 1;
		Engine.Step();
		Assert.Equal("chaseMusic", GameObject.Find("GameMusic").audio.clip.name);
		Player.transform.position = new Vector3(0, 0, 13);
		Seconds(0.5f);
		Assert.False(ExtractionPointScript.isExtracted);

		for (int i = 0; i < 3; i++) {
			// Three soldiers are placed a few units apart along -x. The first is slept and the
			// other two are killed, and the seen count stays at 1 until the third is down.
			AgentNavMeshScript soldier = Mission.Soldier("AI_Enemy_" + i, new Vector3(-20 - 2 * i, 0, 0));
			Engine.Step();
			soldier.gameObject.SendMessage(i == 0 ? "SleepHit" : "MeleeHitStrong", i == 0 ? 1f : 1000f);
			Engine.Step();
			Assert.Equal(i < 2, AgentNavMeshScript.playerSeenCount == 1);
		}
		// With every spotter down the count returns to 0, and extraction opens.
		Engine.Step(2);
		Assert.Equal(0, AgentNavMeshScript.playerSeenCount);
		Assert.True(ExtractionPointScript.isExtracted);
	}

	[Fact]
	public void ACiviliansDeathFailsAndAReplaysPickupPaysLess()
	{
		// The stored time makes this a replay, where the pickup credits only 100: 3000 + 100 =
		// 3100.
		PlayerPrefs.SetFloat("MissionClearTime_Chapter1Mission_4", 100f);
		MissionMonitor monitor = PlayMission("Chapter1", "Mission_4");
		GameObject pickup = monitor.GetComponent<Mission_4_Rules>().techPoint1000;
		Player.transform.position = pickup.transform.position;
		Seconds(0.5f);
		Assert.False(pickup.activeSelf);
		Assert.Equal(3100, GameDataScript.getRemainingTechPoints());
		Assert.Empty(Engine.Errors);

		AgentNavMeshScript civilian = Mission.Soldier("AI_Civilian_1", new Vector3(-20, 0, 0));
		Engine.Step();
		// Killing a civilian must set the failure text on the monitor.
		civilian.gameObject.SendMessage("MeleeHitStrong", 1000f);
		Engine.Step();
		Assert.Contains("Mission Failed", monitor.missionStatString, StringComparison.OrdinalIgnoreCase);
	}

	[Fact]
	public void TheRulesStartAParkedTruckOnItsPath()
	{
		KeyControls.isHardwareKeysEnabled = true;
		MissionMonitor monitor = PlayMission("Chapter3", "Mission_2");
		GameObject truck = monitor.GetComponent<C3_Mission_2_Rules>().dummyTruck1;
		Assert.False(truck.activeSelf);
		// The truck stays inactive at start and has moved along its path by 14 s, since its
		// driver's location is past 0.
		Seconds(14f);
		Assert.True(truck.activeSelf);
		Assert.True(truck.GetComponent<AI_Car>().carDriver.location > 0f);
	}

	[Fact]
	public void TheCargoPlaneTakesItsPathAndAShotPropellerBringsItDown()
	{
		KeyControls.isHardwareKeysEnabled = true;
		MissionMonitor monitor = PlayMission("Chapter3", "Mission_11");
		C3_Mission_11_Rules rules = monitor.GetComponent<C3_Mission_11_Rules>();
		Seconds(2f);
		Assert.True(rules.planeCargo.GetComponent<PlaneAI>().planeDriver.location > 0f);
		// The member name is used as it stands; heavy bullet damage to it must bring the plane
		// down and open extraction within 4 s.
		rules.leftProppeler.SendMessage("BulletHitStrong", 100000f);
		Seconds(4f);
		Assert.True(ExtractionPointScript.isExtracted);
	}

	[Fact]
	public void TheDemonSeeingThePlayerBringsTheChaseAndClosesExtraction()
	{
		KeyControls.isHardwareKeysEnabled = true;
		PlayMission("Chapter3", "Mission_8");
		Transform demon = GameObject.Find("AI_Demon").transform;
		// Five units straight ahead of the demon is inside its view.
		Player.transform.position = demon.position + demon.forward * 5f;
		Seconds(0.5f);
		Assert.Equal(1, DemonAgentScript.playerSeenCount);
		Assert.Equal("chaseMusic", GameObject.Find("GameMusic").audio.clip.name);
		Player.transform.position = new Vector3(0, 0, 13);
		Seconds(0.5f);
		Assert.False(ExtractionPointScript.isExtracted);
	}

	[Fact]
	public void EveryRulesClassSetsItsMissionAndUnlocksTheNext()
	{
		// Runs all 80 missions, 20 in each of four chapters, and restarts the game between them so
		// unlocks from one pass don't leak into the next.
		foreach (string chapter in new[] { "Training", "Chapter1", "Chapter2", "Chapter3" })
			for (int n = 1; n <= 20; n++) {
				string prefix = chapter == "Training" ? "Training_" : "Mission_";
				MissionMonitor monitor = PlayMission(chapter, prefix + n);
				string label = chapter + " " + n;
				Assert.True(chapter == GameDataScript.selectedChapterString, label);
				Assert.True(prefix + n == GameDataScript.selectedMissionString, label);
				Assert.True(monitor.missionDescriptionString.Length > 10, label);
				Assert.True(monitor.timeSecBonusLimit > 0, label);

				// Sends the unlock message by hand, without playing the mission.
				monitor.SendMessage("MsgUnlockNextStage", 0);
				// Normally the next mission unlocks. After the 20th, Training opens the first
				// challenge, and a chapter opens the next chapter's first mission: for "Chapter1",
				// chapter[7] is '1', which gives Chapter2Mission_1.
				string[] expected = n < 20 ? new[] { chapter + prefix + (n + 1) } : new[] {
					chapter == "Training" ? "ChallengesChallenge_1" : "Chapter" + (chapter[7] - '0' + 1) + "Mission_1" };
				// Three exceptions apply. Training_6 also opens the first mission of Chapter1, and
				// Training_12 opens both 13 and 14. Training_13 is expected to open nothing.
				if (chapter == "Training" && n == 6) expected = new[] { "TrainingTraining_7", "Chapter1Mission_1" };
				if (chapter == "Training" && n == 12) expected = new[] { "TrainingTraining_13", "TrainingTraining_14" };
				if (chapter == "Training" && n == 13) expected = new string[0];
				foreach (string key in expected) Assert.True(PlayerPrefs.GetInt("MissionUnlocked_" + key, 0) == 1, label + " " + key);
				// The mission two ahead must still be locked, except after Training_12, which
				// opens 14 itself; n stops at 18 so n + 2 stays within 20.
				if (n < 19) Assert.True(PlayerPrefs.GetInt("MissionUnlocked_" + chapter + prefix + (n + 2), 0) == 0 || (chapter == "Training" && n == 12), label);
				Restart();
			}
	}
}

public class MissionHudTests : GameTest
{
	const string Hud = "/HUDCamera";

	/// <summary>
	/// Walks the player onto the extraction spot and waits long enough for the result dialog to
	/// appear.
	/// </summary>
	static void Extract()
	{
		GameDataScript.mainPlayer.transform.position = new Vector3(0, 0, 13);
		Seconds(3.6f);
	}

	/// <summary>A pad button pressed for a frame and let go.</summary>
	static void Press(KeyCode button)
	{
		// One step down and one step up, so the input sees the button go down and then up.
		InputManager.SetKey(button, true);
		Engine.Step();
		InputManager.SetKey(button, false);
		Engine.Step();
	}

	[Fact]
	public void BonusesFollowTheirTiersAndAchievementsArePaidOnce()
	{
		KeyControls.isHardwareKeysEnabled = true;
		// Nine stored stuns plus this mission's stuns are expected to unlock the melee-stun
		// achievement.
		GameDataScript.addNumOfMeleeStuns(9);
		MissionMonitor monitor = PlayMission("Chapter1", "Mission_3");
		MissionMonitor.playerMeleeSleepHits = 1;
		MissionMonitor.playerTotalSeenCount = 1;
		for (int i = 0; i < 4; i++) {
			// Four soldiers go down, the first killed and three slept. The monitor's static
			// sleep-hit and seen counters are preset just above.
			AgentNavMeshScript soldier = Mission.Soldier("AI_Enemy_" + i, new Vector3(-20 - 2 * i, 0, 0));
			Engine.Step();
			soldier.gameObject.SendMessage(i == 0 ? "MeleeHitStrong" : "SleepHit", i == 0 ? 1000f : 1f);
		}
		// Setting life to 300 is expected to earn a 100 TP life bonus.
		GameDataScript.mainPlayer.GetComponent<LifeScript>().remainingLife = 300;
		GameObject document = (GameObject)typeof(Mission_3_Rules).GetField("document").GetValue(monitor.GetComponent<Mission_3_Rules>());
		document.SetActive(false);
		Seconds(1f);
		Extract();

		Assert.StartsWith("(4/3)  400 TP", Kit.TextOf(Hud + "/RESULTDialog/noKillBonus"));
		Assert.Equal("400 TP", Kit.TextOf(Hud + "/RESULTDialog/stealthBonus"));
		Assert.EndsWith("100 TP", Kit.TextOf(Hud + "/RESULTDialog/lifeBonus"));
		Assert.EndsWith(")  800 TP", Kit.TextOf(Hud + "/RESULTDialog/timeBonus"));
		// The bonuses add up: 400 + 400 + 100 + 800 = 1700, and the achievement pays 1000 more,
		// shown apart.
		Assert.Equal("1700 + 1000(ACHV)", Kit.TextOf(Hud + "/RESULTDialog/totalTP"));
		Assert.Equal(3000 + 1700 + 1000, GameDataScript.getRemainingTechPoints());
		Assert.True(GameDataScript.getAchievementUnlocked("ACHIEVEMENT_ID_MELEE_STUNS_1"));
	}

	[Fact]
	public void AfterAChaptersFinaleNextShowsTheChapterDialogWhichPaysItsBonusOnce()
	{
		KeyControls.isHardwareKeysEnabled = true;
		MissionMonitor monitor = PlayMission("Chapter1", "Mission_20");
		// Killing this soldier ends the chapter's final mission, and the game drops to slow motion
		// at 0.05.
		monitor.GetComponent<Mission_20_Rules>().perfectSoldierLife.SendMessage("MeleeHitStrong", 100000f);
		Engine.Step();
		Assert.Equal(0.05f, Time.timeScale);
		Seconds(13f);
		Assert.True(Kit.Get(Hud + "/RESULTDialog").activeSelf);
		int before = GameDataScript.getRemainingTechPoints();
		// Tapping Next on the result of a finale opens the chapter dialog. Opening that dialog
		// credits its 3000 bonus and unlocks the next chapter.
		Kit.Tap(Hud + "/RESULTDialog/NextButton");
		Assert.False(Kit.Get(Hud + "/RESULTDialog").activeSelf);
		Assert.Equal("3000TP", Kit.TextOf("/ChapterCompleteDialog/bonusTP"));
		Assert.Equal(before + 3000, GameDataScript.getRemainingTechPoints());
		Assert.False(GameDataScript.getLockedMission("Chapter2", "Mission_1"));
		// Leaving the dialog must not pay the bonus a second time.
		Kit.Tap("/ChapterCompleteDialog/NextButton");
		Engine.Step();
		Assert.Equal(before + 3000, GameDataScript.getRemainingTechPoints());
		Assert.Equal("MissionSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void PausePlayRestartAndMenu()
	{
		KeyControls.isHardwareKeysEnabled = true;
		Engine.LoadScene("MainScene");
		Engine.Step();
		PlayMission("Training", "Training_2");
		// Pausing freezes time and audio, hides the game-state object and shows a banner.
		Kit.Tap(Hud + "/topHUD/buttons_pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Kit.Get(Hud + "/pausePanel").activeSelf);
		Assert.False(Kit.Get("/_GAME_STATE").activeSelf);
		Assert.True(GoogleMobileAds.Api.BannerView.Latest.Shown);
		Seconds(1.1f);
		// Within 1.1 s the pause panel slides to x = 3.8.
		Assert.Equal(3.8f, Kit.Get(Hud + "/pausePanel").transform.localPosition.x, 3);

		Kit.Tap(Hud + "/pausePanel/buttons_play");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Kit.Get(Hud + "/topHUD").activeSelf);
		Assert.False(GoogleMobileAds.Api.BannerView.Latest.Shown);

		Kit.Tap(Hud + "/topHUD/buttons_pause");
		// Restart reloads the mission's own scene with time running again.
		Kit.Tap(Hud + "/pausePanel/buttons_restart");
		Engine.Step();
		Assert.Equal("Training_2", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Engine.Step();

		Kit.Tap(Hud + "/topHUD/buttons_pause");
		// Menu returns to mission select with the menu music playing.
		Kit.Tap(Hud + "/pausePanel/buttons_menu");
		Engine.Step();
		Assert.Equal("MissionSelectScene", Application.loadedLevelName);
		Assert.True(GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>().isPlaying);
	}

	[Fact]
	public void TheControlsHelpShowsOnAFirstPlayWithoutAPad()
	{
		// Without hardware keys and with no clear time, the mission opens paused on the controls
		// help, with the touch controls off.
		PlayMission("Training", "Training_2");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Kit.Get(Hud + "/topHUD/buttons_pause/padMark").activeSelf);
		Assert.False(Kit.Get("/_GAME_STATE/controls").activeSelf);
		Assert.False(Kit.Get("/_GAME_STATE").GetComponent<TouchController>().ControllerEnabled);
		Kit.Tap(Hud + "/ControlsHelp/closeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Kit.Get("/_GAME_STATE/controls").activeSelf);
		Assert.False(Kit.Get(Hud + "/ControlsHelp").activeSelf);

		// The touch sticks then move the player.
		TouchZone stick = Kit.Get("/_GAME_STATE").GetComponent<TouchController>().GetZone(RpgCharacterControlScript.MOVE);
		stick.Pressed = true;
		stick.DragDelta = new Vector2(0, 1f);
		Seconds(1f);
		Assert.InRange(GameDataScript.mainPlayer.transform.position.z, 4.5f, 5.5f);

		// Once the mission has a clear time, the help is not shown again.
		PlayerPrefs.SetFloat("MissionClearTime_TrainingTraining_2", 30f);
		PlayMission("Training", "Training_2");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Kit.Get(Hud + "/ControlsHelp").activeSelf);
	}

	[Fact]
	public void ThePadFiresMeleesPausesAndTapsTheHudButtonUnderTheCursor()
	{
		KeyControls.isHardwareKeysEnabled = true;
		GameDataScript.setGUN1_TotalAmmo(20);
		PlayMission("Training", "Training_2");
		// The default loadout has no gun: RB spends no round and counts no shot.
		Assert.Equal(20, GameDataScript.gun1bulletSetting.remainingBullets);
		InputManager.SetKey(KeyCode.JoystickButton5, true);
		Seconds(1.1f);
		InputManager.SetKey(KeyCode.JoystickButton5, false);
		Assert.Equal(20, GameDataScript.gun1bulletSetting.remainingBullets);
		Assert.Equal(0, MissionMonitor.playerGunShots);
		// Button 3 starts the melee animation and spawns the hand's hit object within 0.2 s.
		InputManager.SetKey(KeyCode.JoystickButton3, true);
		Seconds(0.2f);
		Assert.Equal("Melee01", GameDataScript.mainPlayer.animation.Current);
		Assert.NotNull(GameObject.Find("MeleeRhand(Clone)"));
		InputManager.SetKey(KeyCode.JoystickButton3, false);
		Engine.Step();

		// Button 7 toggles pause each time it is pressed and released.
		Press(KeyCode.JoystickButton7);
		Assert.True(GameDataScript.isGamePaused);
		Press(KeyCode.JoystickButton7);
		Assert.False(GameDataScript.isGamePaused);

		// Submit taps whatever HUD button the cursor is on. The level stays Training_2.
		Press(KeyCode.JoystickButton0);
		Assert.Equal("Training_2", Application.loadedLevelName);
	}

	[Fact]
	public void WithNoButtonToStartOnThePadsSubmitTapsNothing()
	{
		// Removing this button's tag leaves the pad cursor with no button to start on, so Submit
		// must not raise an error.
		PlayerOnField("Training", "Training_2", new Vector3(0, 0, 1), _ => Kit.Get(Hud + "/gearsPanel/buttonSlideGun").tag = "Untagged");
		Engine.Build(() => Mission.HardController());
		Engine.Step();
		Press(KeyCode.JoystickButton0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LbAndTheRightStickStepThroughTheVisibleHudButtonsAndWhilePausedThroughThePausePanel()
	{
		KeyControls.isHardwareKeysEnabled = true;
		PlayMission("Training", "Training_2");
		Assert.NotNull(GameObject.Find(Hud + "/topHUD/buttons_pause/padMark"));
		Transform cursor = Kit.Get(Hud + "/HardController").transform;
		// Collects the name of each HUD button the highlight lands on, read from the cursor's
		// parent.
		var reached = new System.Collections.Generic.HashSet<string>();
		// The right stick held down (+1) or up (-1) with LB; the highlight settles on the button it reaches.
		void Move(float vertical, float horizontal = 0)
		{
			// LB (button 4) must be held while the right stick moves, which uses axis 4 for
			// vertical and axis 3 for horizontal. The ten steps after release let the highlight
			// settle.
			InputManager.SetKey(KeyCode.JoystickButton4, true);
			InputManager.SetJoystickAxis(4, vertical);
			InputManager.SetJoystickAxis(3, horizontal);
			Engine.Step(2);
			InputManager.SetJoystickAxis(4, 0);
			InputManager.SetJoystickAxis(3, 0);
			InputManager.SetKey(KeyCode.JoystickButton4, false);
			Engine.Step(10);
			reached.Add(cursor.parent.name);
		}
		// Down the slide buttons to the bomb, right (nothing there but the hidden pause panel), up to pause.
		for (int i = 0; i < 4; i++) Move(1f);
		// Moving right finds nothing visible, so the highlight stays in the left column; five
		// moves up then reach pause.
		Move(0, 1f);
		for (int i = 0; i < 5; i++) Move(-1f);
		// Compared after an ordinal sort, so the order of visits doesn't matter, only that exactly
		// these six were reached.
		Assert.Equal(new[] { "buttonSlideArmor", "buttonSlideBullet", "buttonSlideGear", "buttonSlideGun", "buttons_Bomb1", "buttons_pause" }, reached.OrderBy(n => n, StringComparer.Ordinal));

		Press(KeyCode.JoystickButton7);
		// The pause panel needs these frames to come in before the stick can move inside it.
		Engine.Step(59);
		Move(1f);
		Assert.Equal("buttons_play", cursor.parent.name);
		Move(1f);
		Assert.Equal("buttons_menu", cursor.parent.name);
		// Back up to play, so Submit resumes the game.
		Move(-1f);
		Press(KeyCode.JoystickButton0);
		Assert.False(GameDataScript.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheHudShowsTheTimerAndTheLifeGaugeAndTheChaptersTheirClearTimes()
	{
		KeyControls.isHardwareKeysEnabled = true;
		PlayMission("Training", "Training_2");
		Seconds(2f);
		Assert.StartsWith("00:02.", Kit.TextOf(Hud + "/topHUD/clock/text"));
		// This much damage is expected to leave the life gauge at half scale.
		GameDataScript.mainPlayer.SendMessage("MeleeHitStrong", 257f);
		Seconds(3f);
		Assert.InRange(Kit.Get(Hud + "/topHUD/lifeLine").transform.localScale.x, 0.49f, 0.51f);

		// Twenty missions at 30 s each come to 600 s, shown as 10:00.0. A chapter with no clear
		// times shows an empty text.
		for (int i = 1; i <= 20; i++) PlayerPrefs.SetFloat("MissionClearTime_Chapter1Mission_" + i, 30f);
		Engine.LoadScene("ChaptersScene");
		Engine.Step();
		Assert.Equal("Completed: 10:00.0", Kit.TextOf("/Main Camera/HUDCamera/ClearTimes/Chapter1"));
		Assert.Equal("", Kit.TextOf("/Main Camera/HUDCamera/ClearTimes/Training"));
	}
}

public class MissionRulesSlipTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test here starts with hardware keys on.
	/// </summary>
	public MissionRulesSlipTests() { KeyControls.isHardwareKeysEnabled = true; }

	[Fact]
	public void TheNoShotBonusReachesTheMonitor()
	{
		MissionMonitor monitor = PlayMission("Training", "Training_19");
		// Forcing extraction without a shot fired must leave 2800 in the monitor's time bonus.
		ExtractionPointScript.isExtracted = true;
		Engine.Step();
		Assert.Equal(2800, monitor.timeBonusTP);
	}

	[Fact]
	public void AMissionStartsOutOfChase()
	{
		// Stale chase state from before must be cleared when a mission starts.
		FatJoeZombieScript.playerSeenCount = 3;
		LifeScript.isPlayerOnPursuit = true;
		PlayMission("Chapter1", "Mission_18");
		Assert.Equal(0, FatJoeZombieScript.playerSeenCount);
		Assert.False(LifeScript.isPlayerOnPursuit);
	}

	static string Music { get { return GameObject.Find("GameMusic").audio.clip.name; } }

	[Fact]
	public void KillingTheWrongSoldierCostsTheStakeOnce()
	{
		// 3000 + 7000 = 10000 before the kill; after it, 5000 is left, taken once across three
		// steps.
		GameDataScript.creditTechPoints(7000);
		Training_13_Rules rules = PlayMission("Training", "Training_13").GetComponent<Training_13_Rules>();
		GameObject lookAlike = new[] { rules.enemy1, rules.enemy2, rules.enemy3 }.First(soldier => soldier.name.StartsWith("AI_Civilian_"));
		lookAlike.SendMessage("MeleeHitStrong", 1000f);
		Engine.Step(3);
		Assert.Equal(5000, GameDataScript.getRemainingTechPoints());
	}

	[Fact]
	public void TheFirstCrewmanInATankBringsTheChase()
	{
		C2_Mission_18_Rules rules = PlayMission("Chapter2", "Mission_18").GetComponent<C2_Mission_18_Rules>();
		// Empty both tanks first, so the chase can only come from the crewman placed into tank A
		// next.
		rules.panzer4TankA.tankOperators = rules.panzer4TankB.tankOperators = 0;
		Engine.Step(2);
		Assert.NotEqual("chaseMusic", Music);
		rules.operatorA_1.transform.position = rules.tankALocation.position;
		Engine.Step(2);
		Assert.Equal(1, rules.panzer4TankA.tankOperators);
		Assert.Equal("chaseMusic", Music);
	}

	[Fact]
	public void TheOfficerIsNotExtractedWhileThePlayerIsPursued()
	{
		C3_Mission_5_Rules rules = PlayMission("Chapter3", "Mission_5").GetComponent<C3_Mission_5_Rules>();
		// With the prisoner trigger set, extraction opens only while the player is not pursued.
		rules.seenPrisonerTrigger.isTriggered = true;
		LifeScript.isPlayerOnPursuit = true;
		rules.alliedOfficer.transform.position = new Vector3(0, 0, 12);
		Engine.Step(2);
		Assert.False(ExtractionPointScript.isExtracted);
		LifeScript.isPlayerOnPursuit = false;
		Engine.Step(2);
		Assert.True(ExtractionPointScript.isExtracted);
	}

	[Fact]
	public void WithAllDownTheChaseEndsForGood()
	{
		PlayMission("Chapter1", "Mission_13");
		AgentNavMeshScript.playerSeenCount = TZombieAgentScript.playerSeenCount = 1;
		Engine.Step();
		Assert.Equal("chaseMusic", Music);
		// Six monster deaths are expected to end the chase and reset the soldiers' seen count.
		LifeScript.monsterDeadCount = 6;
		Engine.Step(2);
		Assert.Equal("gameNormal", Music);
		Assert.Equal(0, AgentNavMeshScript.playerSeenCount);

		PlayMission("Chapter1", "Mission_9");
		TZombieAgentScript.playerSeenCount = 1;
		Engine.Step();
		// Here the chase ends through six enemy deaths instead; two seconds let the normal music
		// fade back in.
		LifeScript.enemyDeadCount = 6;
		// The normal music settles and fades in.
		Seconds(2f);
		Assert.Equal("gameNormal", Music);
		Assert.True(GameObject.Find("GameMusic").audio.volume > 0.01f);
	}

	[Fact]
	public void TextsSayWhatHappened()
	{
		MissionMonitor monitor = PlayMission("Chapter2", "Mission_9");
		AgentNavMeshScript civilian = Mission.Soldier("AI_Civilian_1", new Vector3(-20, 0, 0));
		Engine.Step();
		civilian.gameObject.SendMessage("MeleeHitStrong", 1000f);
		Engine.Step();
		Assert.Equal("Civilians have died.\n Mission failed.", monitor.missionStatString);
		// The text springs in once and stays at full size.
		Seconds(1f);
		Assert.Equal(1f, Kit.Get("/HUDCamera/topHUD/MissionStatText").transform.localScale.x, 2);
		// Read straight from the static string, with no mission played.
		Assert.StartsWith("Mission 11 - Low Fly Zone", C3_Mission_11_Rules.descriptionStringMain);

		// Spotted, then the enemy stunned: the mission is complete and says nothing more.
		monitor = PlayMission("Training", "Training_2");
		// Being spotted sets a text. When the last enemy is put to sleep the mission completes and
		// the text is cleared.
		AgentNavMeshScript.playerSeenCount = 1;
		Engine.Step();
		Assert.Contains("spotted", monitor.missionStatString);
		LifeScript.enemySleepingCount = 1;
		Engine.Step(2);
		Assert.True(ExtractionPointScript.isExtracted);
		Assert.Equal("", monitor.missionStatString);
	}
}
