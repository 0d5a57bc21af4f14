/*
 * Tests the cloud save record that GameDataScript builds from its saved preferences: a full round
 * trip onto an empty device, a record cut short, and, once GameManager signs in to Google Play
 * Games, writing, creating and reconciling the saved game named by cloudDataFileName.
 * FillEveryField gives each field its own value, so a field that is dropped or read from the wrong
 * position fails an assert. NewDevice switches to an empty data folder, so restored values can
 * only come from the record. AchievementTests checks that achievements, step increments and
 * leaderboard times reach the platform only while signed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Xunit;

public class CloudSaveTests : GameTest
{
	/// <summary>
	/// Values differ from field to field, and most differ from what an empty device has, so a lost
	/// or shifted field is caught by the round-trip asserts.
	/// </summary>
	static void FillEveryField()
	{
		PlayerPrefs.SetString("TimeSaved", new DateTime(2026, 3, 4, 5, 6, 7).ToString());
		PlayerPrefs.SetString("TotalPlaytime", "01:02:03");
		PlayerPrefs.SetInt("MusicSet", 0);
		PlayerPrefs.SetInt("SoundSet", 0);
		PlayerPrefs.SetInt("AdsDisabled_", 1);
		PlayerPrefs.SetInt("playAutoLoginOnce_", 1);
		PlayerPrefs.SetInt("RunSwipeDisplay_", 1);
		GameDataScript.setUnlockMission("Chapter3", "Mission_7");
		PlayerPrefs.SetFloat("MissionClearTime_Chapter2Mission_20", 95.5f);
		PlayerPrefs.SetString("LastSelectedMission", "Chapter1Mission_4");
		PlayerPrefs.SetInt("EnemyAgentSleep", 11);
		PlayerPrefs.SetInt("EnemyAgentKills", 12);
		PlayerPrefs.SetInt("MonsterKills", 13);
		PlayerPrefs.SetInt("ExplosivesBlown", 14);
		PlayerPrefs.SetInt("BaseArmor", 2);
		PlayerPrefs.SetString("ArmorItems_3", "zero-buttons_Gun3-empty-");
		PlayerPrefs.SetInt("OverallTechPoints", 123456);
		// TotalTechPoints is what getRemainingTechPoints reads back, as the asserts show;
		// OverallTechPoints is a separate total.
		PlayerPrefs.SetInt("TotalTechPoints", 4321);
		PlayerPrefs.SetInt("LastFreeCreditTime", 777);
		PlayerPrefs.SetInt("PlayerRemainingLife", 250);
		PlayerPrefs.SetInt("PlayerMaxLife", 600);
		PlayerPrefs.SetInt("RegenStartTime", 99);
		PlayerPrefs.SetInt("PlayerRemainingBattery", 150);
		PlayerPrefs.SetInt("PlayerMaxBattery", 450);
		PlayerPrefs.SetInt("BattRegenStartTime", 98);
		PlayerPrefs.SetInt("TotalBombs", 3);
		PlayerPrefs.SetInt("GUN1_TotalAmmo", 21);
		PlayerPrefs.SetInt("GUN1_Tranq_TotalAmmo", 22);
		PlayerPrefs.SetInt("GUN2_TotalAmmo", 23);
		PlayerPrefs.SetInt("GUN3_TotalAmmo", 24);
		GameDataScript.setUnlockedGun1Addons(7);
		GameDataScript.setUnlockedGun2Addons(3);
		GameDataScript.setUnlockedGun3Addons(1);
		GameDataScript.setUnlockedBomb(2);
		GameDataScript.setUnlockArmor(3);
		GameDataScript.setUnlockedSpecialGear(1);
		PlayerPrefs.SetInt("NumOfMeleeStuns", 31);
		PlayerPrefs.SetInt("NumOfTranqShots", 32);
		PlayerPrefs.SetInt("NumOfEnemyKills", 33);
		PlayerPrefs.SetInt("NumOfZombieKills", 34);
		PlayerPrefs.SetInt("NumOfBombsPlanted", 35);
		PlayerPrefs.SetInt("TotalEMPHits", 36);
		PlayerPrefs.SetInt("NumOfPlayerDeaths", 37);
		GameDataScript.setAchievementUnlocked(GameIds.Achievements.TheGambler);
		GameDataScript.setFreeTPAcquired("FacebookLike");
		GameDataScript.setFreeTPAcquired("NewGameRating");
		GameDataScript.setFreeTPAcquired("TwitterFollow");
	}

	/// <summary>Moves to an empty device: a new data folder, nothing saved.</summary>
	void NewDevice()
	{
		// GAME_DATA_DIR is pointed at a sibling of dataDir before the restart; Dispose deletes
		// that sibling afterwards.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir + "-other");
		Restart();
	}

	/// <summary>
	/// Captured at construction and put back in Dispose, because one test switches the thread to a
	/// German culture.
	/// </summary>
	readonly System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

	public override void Dispose()
	{
		System.Globalization.CultureInfo.CurrentCulture = culture;
		base.Dispose();
		if (System.IO.Directory.Exists(dataDir + "-other")) System.IO.Directory.Delete(dataDir + "-other", true);
	}

	[Fact]
	public void TheCloudRecordRestoresEveryField()
	{
		// On devices that write decimals with a comma.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		// Both building and parsing the record run under a culture whose decimal separator is a
		// comma, and the asserts on 95.5 and on the time stamp show their text survives it.
		FillEveryField();
		byte[] record = GameDataScript.GetAllPrefsData();
		NewDevice();

		// The asserts run after a Restart, so they check what the parse stored, not only what it
		// left in memory.
		GameDataScript.ParseCloudData(record);
		Restart();

		Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), GameDataScript.getSavedTimeStamp());
		Assert.Equal(new TimeSpan(1, 2, 3), GameDataScript.getSavedTotalPlaytime());
		Assert.False(GameDataScript.GetMusic());
		Assert.False(GameDataScript.GetSound());
		Assert.True(GameDataScript.getNoAdsFlag());
		Assert.True(GameDataScript.getGplayAutoLoginOnceFlag());
		Assert.True(GameDataScript.getRunSwipeDisplay());
		// Unlocking Mission_7 leaves Mission_8 locked, so the restore carries the exact mission,
		// not a whole chapter.
		Assert.False(GameDataScript.getLockedMission("Chapter3", "Mission_7"));
		Assert.True(GameDataScript.getLockedMission("Chapter3", "Mission_8"));
		Assert.Equal(95.5f, GameDataScript.getMissionClearTime("Chapter2", "Mission_20"));
		Assert.Equal("Chapter1Mission_4", GameDataScript.getLastSelectedMission());
		Assert.Equal(new[] { 11, 12, 13, 14 }, new[] { GameDataScript.getEnemyAgentSleep(), GameDataScript.getEnemyAgentKills(),
			GameDataScript.getMonsterKills(), GameDataScript.getExplosivesBlown() });
		Assert.Equal(2, GameDataScript.getSelectedBaseArmor());
		// Armor items are read with selectedMissionString set to Mission_1; slot 0, never set,
		// gives defaultArmorItems.
		GameDataScript.selectedMissionString = "Mission_1";
		Assert.Equal("zero-buttons_Gun3-empty-", GameDataScript.getArmorItems(3));
		Assert.Equal(GameDataScript.defaultArmorItems, GameDataScript.getArmorItems(0));
		Assert.Equal(new[] { 123456, 4321, 777 }, new[] { GameDataScript.getOverallTechPoints(), GameDataScript.getRemainingTechPoints(),
			GameDataScript.getLastFreeCreditTime() });
		Assert.Equal(new[] { 250, 600, 99, 150, 450, 98, 3 }, new[] { GameDataScript.getRemainingLife(), GameDataScript.getMaxLife(),
			GameDataScript.getRegenStartTime(), GameDataScript.getRemainingBattery(), GameDataScript.getMaxBattery(),
			GameDataScript.getBattRegenStartTime(), GameDataScript.getTotalBombs() });
		Assert.Equal(new[] { 21, 22, 23, 24 }, new[] { GameDataScript.getGUN1_TotalAmmo(), GameDataScript.getGUN1_Tranq_TotalAmmo(),
			GameDataScript.getGUN2_TotalAmmo(), GameDataScript.getGUN3_TotalAmmo() });
		Assert.True(GameDataScript.getUnlockedGun1Addons(7) && GameDataScript.getUnlockedGun2Addons(3) && GameDataScript.getUnlockedGun3Addons(1));
		Assert.False(GameDataScript.getUnlockedGun1Addons(6));
		Assert.True(GameDataScript.getUnlockedBomb(2) && GameDataScript.getUnlockedArmor(3) && GameDataScript.getUnlockedSpecialGear(1));
		Assert.Equal(new[] { 31, 32, 33, 34, 35, 36, 37 }, new[] { GameDataScript.getNumOfMeleeStuns(), GameDataScript.getNumOfTranqShots(),
			GameDataScript.getNumOfEnemyKills(), GameDataScript.getNumOfZombieKills(), GameDataScript.getNumOfBombsPlanted(),
			GameDataScript.getNumOfEMPHits(), GameDataScript.getNumOfPlayerDeaths() });
		Assert.True(GameDataScript.getAchievementUnlocked(GameIds.Achievements.TheGambler));
		// ShadowFist was never unlocked, so the restore does not set the flag for every
		// achievement.
		Assert.False(GameDataScript.getAchievementUnlocked(GameIds.Achievements.ShadowFist));
		Assert.True(GameDataScript.getFreeTPAcquired("FacebookLike"));
		Assert.True(GameDataScript.getFreeTPAcquired("NewGameRating"));
		Assert.True(GameDataScript.getFreeTPAcquired("TwitterFollow"));
	}

	[Fact]
	public void ARecordWithFewerFieldsThrowsAndSavesNothing()
	{
		FillEveryField();
		// The record is text fields joined by ';'; keeping the first 20 of its 45 fields cuts it
		// short.
		string[] fields = Encoding.UTF8.GetString(GameDataScript.GetAllPrefsData()).Split(';');
		byte[] shortRecord = Encoding.UTF8.GetBytes(string.Join(";", fields.Take(20)));
		NewDevice();

		// Parsing runs past the 20 fields and throws; after a Restart the tech points are still
		// 3000 and music still on, as on the empty device, so nothing from the partial record was
		// kept.
		Assert.Throws<IndexOutOfRangeException>(() => GameDataScript.ParseCloudData(shortRecord));
		Restart();
		Assert.Equal(3000, GameDataScript.getRemainingTechPoints());
		Assert.True(GameDataScript.GetMusic());
	}

	/// <summary>
	/// The saved game stored under cloudDataFileName in PlayGamesPlatform.Cloud.
	/// </summary>
	static SavedGame CloudCopy() { return PlayGamesPlatform.Cloud[GameDataScript.cloudDataFileName]; }

	[Fact]
	public void SignedInACommitWritesTheRecordIntoTheSavedGame()
	{
		GameDataScript.InitPlayStats();
		GameDataScript.SavePlayerPrefsCommit();
		// Signed out, a commit puts nothing in the cloud.
		Assert.Empty(PlayGamesPlatform.Cloud);

		GameManager.Instance.Authenticate();
		Assert.True(GameManager.Instance.Authenticated);
		GameDataScript.creditTechPoints(1000);
		GameDataScript.SavePlayerPrefsCommit();

		SavedGame game = CloudCopy();
		// The description holds saveTime; 3000 after InitPlayStats plus 1000 credited gives 4000
		// in field 17, the remaining tech points.
		Assert.Equal("Enemy Gates Saved =" + GameDataScript.saveTime, game.Description);
		string[] fields = Encoding.UTF8.GetString(game.Data).Split(';');
		Assert.Equal(45, fields.Length);
		Assert.Equal("4000", fields[17]);
	}

	[Fact]
	public void SigningInCreatesTheCloudCopyWhenThereIsNone()
	{
		GameDataScript.InitPlayStats();
		GameDataScript.creditTechPoints(10);
		GameManager.Instance.Authenticate();
		// Signing in with no cloud copy uploaded the local record: 3000 plus 10 gives 3010 in
		// field 17.
		Assert.Equal("3010", Encoding.UTF8.GetString(CloudCopy().Data).Split(';')[17]);
	}

	[Fact]
	public void ANewerCloudCopyIsLoadedAndANewerLocalOneUploaded()
	{
		GameDataScript.InitPlayStats();
		FillEveryField();
		PlayerPrefs.SetInt("TotalTechPoints", 9999);
		byte[] cloudRecord = GameDataScript.GetAllPrefsData();
		NewDevice();
		// The local time stamp is older than the time in the cloud copy's description, so signing
		// in loads the cloud record and its 9999 tech points.
		GameDataScript.setSavedTimeStamp(new DateTime(2026, 1, 1));
		PlayGamesPlatform.Cloud[GameDataScript.cloudDataFileName] = new SavedGame {
			Filename = GameDataScript.cloudDataFileName, Data = cloudRecord,
			Description = "Enemy Gates Saved =" + new DateTime(2026, 2, 1) };

		GameManager.Instance.Authenticate();
		Assert.Equal(9999, GameDataScript.getRemainingTechPoints());

		// 9999 minus 9 gives 9990; with the local stamp now the newer one, opening the saved game
		// uploads the local record over the cloud copy.
		GameDataScript.debitTechPoints(9);
		GameDataScript.setSavedTimeStamp(DateTime.Now);
		GameManager.Instance.OpenSavedGame(GameDataScript.cloudDataFileName);
		Assert.Equal("9990", Encoding.UTF8.GetString(CloudCopy().Data).Split(';')[17]);
	}
}

/// <summary>
/// Checks what GameManager reports to the Play Games platform before and after sign-in.
/// </summary>
public class AchievementTests : GameTest
{
	PlayGamesPlatform Platform { get { return PlayGamesPlatform.Instance; } }

	[Fact]
	public void AnAchievementIsReportedOnceAndOnlyWhenSignedIn()
	{
		GameManager.Instance.UnlockAchievement("ACH_ONCE");
		GameManager.Instance.Authenticate();
		// An unlock made while signed out is not sent, not even once the player signs in.
		Assert.Empty(Platform.Achievements);

		GameManager.Instance.UnlockAchievement("ACH_ONCE");
		Assert.Equal(100.0, Platform.Achievements["ACH_ONCE"]);
		// After the first report the achievement counts as done: with the platform's record
		// cleared, a third unlock sends nothing.
		Platform.Achievements.Clear();
		GameManager.Instance.UnlockAchievement("ACH_ONCE");
		Assert.Empty(Platform.Achievements);
	}

	[Fact]
	public void IncrementsAreQueuedSummedAndSentWhenSignedIn()
	{
		GameManager.Instance.IncrementAchievement("ACH_STEPS", 2);
		GameManager.Instance.IncrementAchievement("ACH_STEPS", 3);
		GameManager.Instance.FlushAchievements();
		// Increments of 2 and 3 are held while signed out; flushing then sends nothing.
		Assert.Empty(Platform.Increments);

		GameManager.Instance.Authenticate();
		GameManager.Instance.FlushAchievements();
		// Once signed in, one flush sends the sum, 2 + 3 = 5, and a second flush leaves it at 5.
		Assert.Equal(5, Platform.Increments["ACH_STEPS"]);
		GameManager.Instance.FlushAchievements();
		Assert.Equal(5, Platform.Increments["ACH_STEPS"]);
	}

	[Fact]
	public void ChapterTimesArePostedInMillisecondsToTheChaptersBoard()
	{
		GameManager.Instance.PostToLeaderboard("Chapter2", 83.4567f);
		GameManager.Instance.Authenticate();
		// A time posted while signed out is dropped, not kept for sign-in.
		Assert.Empty(Platform.Scores);

		GameManager.Instance.PostToLeaderboard("Chapter2", 83.4567f);
		GameManager.Instance.PostToLeaderboard("Training", 10f);
		// 83.4567 s gives 83456 and 10 s gives 10000: times go as whole milliseconds, cut off
		// rather than rounded (83456.7 would round to 83457), each to its own board.
		Assert.Equal(new[] {
			new KeyValuePair<string, long>(GameIds.Leaderboards.LB_Chapter2, 83456),
			new KeyValuePair<string, long>(GameIds.Leaderboards.LB_Training, 10000) }, Platform.Scores);
	}
}
