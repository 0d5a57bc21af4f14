/*
 * Plays the game headless from launch to the end of the first training mission and prints what
 * each screen shows. It registers the scene builders, loads each scene by name, and advances time
 * only through Engine.Step, directly or via Seconds and Key. It taps objects by their full paths
 * and sets keys and stick axes on InputManager, then reads the scripts' static state and text
 * meshes. The order of calls follows the game's flow, since each step reads state that the earlier
 * steps left behind.
 */
using System;
using GoogleMobileAds.Api;
using GooglePlayGames;
using TeamUtility.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part (loads the scenes with the real scripts, steps frames, taps
/// buttons as a player would) and prints what the game shows.
/// </summary>
public static class Program
{
	/// <summary>
	/// The same HUD root that Scenes builds; every path below must match a path built there.
	/// </summary>
	const string Hud = "/Main Camera/HUDCamera";

	static void Say(string line) { Console.WriteLine(">> " + line); }

	/// <summary>
	/// Converts seconds to whole fixed steps, rounding up so a wait is never shorter than asked; a
	/// fraction of a step still costs a full step.
	/// </summary>
	static void Seconds(float seconds) { Engine.Step((int)Math.Ceiling(seconds / Engine.FixedStep)); }

	/// <summary>A key of the gamepad or keyboard pressed for a frame.</summary>
	static void Key(KeyCode key)
	{
		// The key is held for two steps, released, and then half a second passes, so the press's
		// effects have played out before the next line reads state.
		InputManager.SetKey(key, true);
		Engine.Step(2);
		InputManager.SetKey(key, false);
		Seconds(0.5f);
	}

	public static void Main()
	{
		// A fresh device each run, unless GAME_DATA_DIR names one.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N")));
		Say("Saves go to " + Application.persistentDataPath);
		// Must come before the first load, since it maps each scene name to its builder.
		Scenes.Register();

		Engine.LoadScene("MainScene");
		Seconds(1.5f);
		// These reads depend on MainScene's scripts having run during the 1.5 seconds above.
		Say("Launched " + Application.loadedLevelName + ": " + Screen.width + "x" + Screen.height + " at " + Application.targetFrameRate + " fps");
		Say("Android: " + string.Join("; ", AndroidJavaObject.Calls));
		Say("Ads: rectangle loaded and " + (BannerView.Latest.Shown ? "shown" : "hidden") + ", interstitial " + (InterstitialAd.Latest.IsLoaded() ? "loaded" : "not loaded"));
		Say("Play Games: " + (PlayGamesPlatform.Instance.authenticated ? "signed in" : "signed out") + ", cloud copy " + (PlayGamesPlatform.Cloud.Count > 0 ? "saved" : "none"));
		Say("Music " + (GameDataScript.isMusicOn ? "on" : "off") + ", menu music " + (GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>().isPlaying ? "playing" : "silent"));
		Say("TP: " + GameDataScript.getRemainingTechPoints() + ", play time so far " + GameDataScript.getSavedTotalPlaytime());

		// The main menu's Play handler is not among the scripts: the host opens the chapters.
		Application.LoadLevel("ChaptersScene");
		Seconds(2f);
		Say("Scene " + Application.loadedLevelName);
		Kit.Tap("/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/ChapterPanel4");
		// Reports whatever the selection is after tapping a locked panel, so the output shows
		// whether the lock held.
		Say("Tapped the locked chapter 4: selected " + GameDataScript.selectedChapterString);
		Kit.Tap("/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/ChapterPanel2");
		// One step lets the chapter panel's script recolour its bg before the colour is compared
		// with green.
		Engine.Step();
		Say("Tapped chapter 2: selected " + GameDataScript.selectedChapterString + ", its panel is "
			+ (Kit.Get("/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/ChapterPanel2/bg").GetComponent<SpriteRenderer>().color == Color.green ? "green" : "grey"));
		Key(KeyCode.RightArrow);
		Key(KeyCode.RightArrow);
		Say("Gamepad: hardware keys " + (KeyControls.isHardwareKeysEnabled ? "on" : "off") + ", cursor on "
			+ GameObject.Find("KeyCursor").GetComponent<KeyControls>().selectedButton.name);
		// Joystick button 0 acts as submit on the button the cursor is on.
		Key(KeyCode.JoystickButton0);
		Say("Submit: selected " + GameDataScript.selectedChapterString);
		Kit.Tap("/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/ChapterPanel0");
		Kit.Tap("/Main Camera/HUDCamera/NextButton");
		// Gives the scene change time to happen before the scene name is read; the further 3
		// seconds let the mission list build its panels.
		Seconds(1.2f);
		Say("Next: scene " + Application.loadedLevelName + ", chapter " + GameDataScript.selectedChapterString);
		Seconds(3f);
		// Mission panels are made from the prefab at run time, and these paths expect them named
		// "panel-", the chapter, "-", then the mission.
		const string Panels = "/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/panel-Training-";
		Kit.Tap(Panels + "Training_3");
		// Reads the first sound the panel's sound item recorded for the tap.
		Say("Tapped the locked Training 3: " + Kit.Get(Panels + "Training_3").GetComponent<tk2dUISoundItem>().Played[0] + " sound, selected " + GameDataScript.selectedMissionString);
		Kit.Tap(Panels + "Training_1");
		Seconds(0.5f);
		// Only the first line of the mission description is printed.
		Say("Tapped Training 1: " + Kit.TextOf("/Main Camera/HUDCamera/DesBackground/desText").Split('\n')[0]);

		// The remap screen's settings menu is not among the scripts: the host opens it.
		Application.LoadLevel("ControllerSetupScene");
		Engine.Step(2);
		// The whole pad is one tappable object; tapping it comes before tapping a remap button.
		Kit.Tap("/XControlSetup");
		Kit.Tap("/XControlSetup/button_Y");
		Engine.Step(2);
		Say(Kit.TextOf("/Main Camera/HUDCamera/DialogControlRemap/buttonToMap") + ": " + Kit.TextOf("/Main Camera/HUDCamera/DialogControlRemap/keyPressed"));
		// The joystick button pressed while the remap dialog is open is the one the dialog
		// records.
		Key(KeyCode.JoystickButton9);
		Say("Now " + Kit.TextOf("/Main Camera/HUDCamera/DialogControlRemap/keyPressed") + ", saved to Controller_0/input_config.xml: "
			+ System.IO.File.Exists(XControlSetup.GetInputSaveFolder(0) + "/input_config.xml"));
		Kit.Tap("/XControlSetup/button_Y");
		Engine.Step(2);
		// A second remap of Y, this time pressing joystick button 3.
		Key(KeyCode.JoystickButton3);
		Kit.Tap("/XControlSetup");

		// The mission list's button to the loadout screen is not among the scripts: the host opens it.
		Application.LoadLevel("CharacterScene");
		Seconds(2.5f);
		Say("Scene " + Application.loadedLevelName + ", " + Kit.TextOf(Hud + "/TechPointsText"));
		Kit.Tap(Hud + "/UpgradesButton");
		Kit.Tap(Hud + "/WeaponsUpgrades/buttons_Gun1");
		Say("Upgrade dialog: " + Kit.TextOf(Hud + "/UpgradeDialog/title") + ", " + Kit.TextOf(Hud + "/UpgradeDialog/cost"));
		// Accepting the upgrade is expected to spend tech points and change the MK22 round count
		// printed next.
		Kit.Tap(Hud + "/UpgradeDialog/OKButton");
		Seconds(1f);
		Say("OK: " + Kit.TextOf(Hud + "/TechPointsText") + ", MK22 rounds " + GameDataScript.getGUN1_TotalAmmo());
		Kit.Tap(Hud + "/AmmoButton");
		Seconds(1f);
		Kit.Tap(Hud + "/AmmoSelection/GetGun1AmmoButton");
		Say("Bought a round for " + Kit.TextOf(Hud + "/AmmoSelection/GetGun1AmmoButton/cost") + ": " + Kit.TextOf(Hud + "/AmmoSelection/GetGun1AmmoButton/remaining")
			+ " of " + Kit.TextOf(Hud + "/AmmoSelection/GetGun1AmmoButton/max") + ", " + Kit.TextOf(Hud + "/TechPointsText"));
		// Opens the store, takes a free offer, then taps the first paid offer, which adds no
		// points here since nothing is paid.
		Kit.Tap(Hud + "/MoreTPButton");
		Kit.Tap(Hud + "/MoreTechPoints/freeOffer_1");
		Kit.Tap(Hud + "/MoreTechPoints/ItemOffer_1");
		Say("Store: daily free points taken (" + Kit.TextOf(Hud + "/MoreTechPoints/freeOffer_1/price") + "), the 50k pack unpaid: " + Kit.TextOf(Hud + "/TechPointsText"));
		Kit.Tap("/Main Camera/HUDCamera/BackButton");
		Engine.Step();
		Say("Back: scene " + Application.loadedLevelName);
		Kit.Tap("/Main Camera/HUDCamera/BackButton");
		Engine.Step();
		Say("Back: scene " + Application.loadedLevelName);

		// The loadout screen is loaded afresh, so the mission starts from a newly built scene.
		Application.LoadLevel("CharacterScene");
		Seconds(2.5f);
		Kit.Tap("/Main Camera/HUDCamera/StartButton");
		MenuMusicScript music = GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>();
		// Read right after the tap, to show whether Start stopped the menu music and played the
		// start jingle.
		Say("Start: menu music " + (music.isPlaying ? "playing" : "stopped") + ", jingle " + music.audio.OneShots.Count + ", saved at " + GameDataScript.getSavedTimeStamp());
		Engine.Step(2);
		Say("Mission " + Application.loadedLevelName + ": " + GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>().missionDescriptionString.Split('\n')[0]);

		// The pad's left stick walks the player up to the extraction point.
		InputManager.SetJoystickAxis(1, 1f);
		Seconds(3.5f);
		InputManager.SetJoystickAxis(1, 0f);
		Say("Walked to " + GameDataScript.mainPlayer.transform.position + ": extracted " + ExtractionPointScript.isExtracted + ", timer " + Kit.TextOf("/HUDCamera/topHUD/TimeText"));
		// Waits for the results dialog whose six text fields are read next.
		Seconds(4f);
		foreach (string line in new[] { "missionNum", "timeBonus", "lifeBonus", "noKillBonus", "stealthBonus", "totalTP" })
			Say("Result " + line + ": " + Kit.TextOf("/HUDCamera/RESULTDialog/" + line));
		// Submit on the results dialog moves on; the line after it reads the saved progress that
		// the mission left.
		Key(KeyCode.JoystickButton0);
		Say("Next: scene " + Application.loadedLevelName + ", " + GameDataScript.getRemainingTechPoints() + " TP, Training 2 "
			+ (GameDataScript.getLockedMission("Training", "Training_2") ? "locked" : "unlocked") + ", best time " + MissionMonitor.getTimerString(GameDataScript.getMissionClearTime("Training", "Training_1")));
	}
}
