/*
 * Checks the game's saved data: which values outlive a restart and the limits on each. It also
 * covers clear-time and timer formatting and the GameProgress text format. State passes through
 * PlayerPrefs, and only what is written with PlayerPrefs.Save survives Restart. Each test starts
 * from 3000 tech points.
 */
using System;
using System.Text;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void ProgressIsKeptOnTheDeviceAcrossARestart()
	{
		// Start at 3000, add 500, take 1000: 2500 left. The overall total counts only credits, so
		// it reaches 3500.
		Assert.True(GameDataScript.creditTechPoints(500));
		Assert.True(GameDataScript.debitTechPoints(1000));
		GameDataScript.setUnlockMission("Chapter1", "Mission_2");
		GameDataScript.selectedChapterString = "Chapter1";
		GameDataScript.selectedMissionString = "Mission_2";
		Assert.True(GameDataScript.setMissionClearTime(80f));
		// Items are stored joined with "-", each followed by one, so this reads back as
		// "zero-buttons_Gun1-".
		GameDataScript.setArmorItems(1, new System.Collections.Generic.List<string> { "zero", "buttons_Gun1" });
		GameDataScript.setRemainingLife(320);
		GameDataScript.setRemainingBattery(410);
		GameDataScript.addTotalBombs(2);
		GameDataScript.addGUN1_TotalAmmo(12);
		GameDataScript.SetMusic(false);
		GameDataScript.SetSound(false);
		PlayerPrefs.Save();

		// The mission name is static and must be set again after the restart before reading
		// mission data.
		Restart();
		GameDataScript.selectedMissionString = "Mission_2";

		Assert.Equal(2500, GameDataScript.getRemainingTechPoints());
		Assert.Equal(3500, GameDataScript.getOverallTechPoints());
		Assert.False(GameDataScript.getLockedMission("Chapter1", "Mission_2"));
		Assert.True(GameDataScript.getLockedMission("Chapter1", "Mission_3"));
		Assert.Equal(80f, GameDataScript.getMissionClearTime("Chapter1", "Mission_2"));
		Assert.Equal("zero-buttons_Gun1-", GameDataScript.getArmorItems(1));
		Assert.Equal(320, GameDataScript.getRemainingLife());
		Assert.Equal(410, GameDataScript.getRemainingBattery());
		Assert.Equal(2, GameDataScript.getTotalBombs());
		Assert.Equal(12, GameDataScript.getGUN1_TotalAmmo());
		Assert.False(GameDataScript.GetMusic());
		Assert.False(GameDataScript.GetSound());
		// Turned back on so later tests start with music and sound.
		GameDataScript.SetMusic(true);
		GameDataScript.SetSound(true);
	}

	[Fact]
	public void UnsavedProgressIsLostOnRestart()
	{
		GameDataScript.creditTechPoints(500);
		Restart();
		// Nothing was saved, so the balance is back at 3000.
		Assert.Equal(3000, GameDataScript.getRemainingTechPoints());
	}

	[Fact]
	public void TechPointRules()
	{
		// A debit larger than the balance is refused and leaves the balance as it was.
		Assert.False(GameDataScript.debitTechPoints(3001));
		Assert.Equal(3000, GameDataScript.getRemainingTechPoints());
		Assert.True(GameDataScript.debitTechPoints(3000));
		Assert.Equal(0, GameDataScript.getRemainingTechPoints());

		// Credits are capped at 999999999, while the overall total grows from 3000 to 8000.
		PlayerPrefs.SetInt("TotalTechPoints", 999999000);
		GameDataScript.creditTechPoints(5000);
		Assert.Equal(999999999, GameDataScript.getRemainingTechPoints());
		Assert.Equal(8000, GameDataScript.getOverallTechPoints());
	}

	[Fact]
	public void ClearTimesAndChapterTotals()
	{
		GameDataScript.selectedChapterString = "Training";
		GameDataScript.selectedMissionString = "Training_2";
		Assert.True(GameDataScript.setMissionClearTime(60f));
		// Only a faster time is stored; 70 after 60 is refused.
		Assert.False(GameDataScript.setMissionClearTime(70f));
		Assert.True(GameDataScript.setMissionClearTime(50f));
		Assert.Equal(50f, GameDataScript.getMissionClearTime("Training", "Training_2"));

		GameDataScript.selectedMissionString = "Training_13";
		GameDataScript.setMissionClearTime(1000f);
		GameDataScript.selectedMissionString = "Training_20";
		GameDataScript.setMissionClearTime(30f);
		// The total is 50 + 30; the 1000 s set for Training_13 does not count toward it.
		Assert.Equal(80f, GameDataScript.getChapterTotalTime("Training", 20));
		Assert.True(GameDataScript.IsLastMissionCompleted("Training", 20));
		Assert.False(GameDataScript.IsLastMissionCompleted("Chapter1", 20));
	}

	[Fact]
	public void TheFirstTrainingMissionsAlwaysUseTheDefaultLoadout()
	{
		GameDataScript.setArmorItems(0, new System.Collections.Generic.List<string> { "zero", "buttons_Gun2" });
		GameDataScript.selectedMissionString = "Training_3";
		// Up to Training_3 the saved loadout is ignored; from Training_4 it is used.
		Assert.Equal(GameDataScript.defaultArmorItems, GameDataScript.getArmorItems(0));
		GameDataScript.selectedMissionString = "Training_4";
		Assert.Equal("zero-buttons_Gun2-", GameDataScript.getArmorItems(0));
	}

	[Fact]
	public void LifeAndBatteryLimits()
	{
		// Life is kept at 1 or more, and max battery at 500 or less.
		GameDataScript.setRemainingLife(-5);
		Assert.Equal(1, GameDataScript.getRemainingLife());
		GameDataScript.setMaxBattery(900);
		Assert.Equal(500, GameDataScript.getMaxBattery());
		GameDataScript.setMaxBattery(300);
		Assert.Equal(300, GameDataScript.getMaxBattery());
	}

	[Fact]
	public void RegenStampsCountRealSeconds()
	{
		DateTime now = DateTime.Now;
		// The count is day of the month, hours, minutes and seconds, all in seconds; up to 2 s may
		// pass between the two reads.
		int expected = now.Day * 24 * 3600 + now.Hour * 3600 + now.Minute * 60 + now.Second;
		Assert.InRange(GameDataScript.getCurrentTimeSec() - expected, 0, 2);
	}

	[Fact]
	public void MissionNamesAndTimerText()
	{
		GameDataScript.selectedMissionString = "Training_4";
		Assert.Equal("TRAINING 04", GameDataScript.getMissionString());
		Assert.Equal("02:05.5", GameDataScript.getTimerString(125.5f));
		// A time just short of a minute rounds up into it.
		Assert.Equal("02:00.0", GameDataScript.getTimerString(119.96f));
		Assert.Equal("02:00.0", HudGameTimer.getTimerString(119.96f));
		Assert.Equal("02:00.0", MissionMonitor.getTimerString(119.96f));
	}

	[Fact]
	public void GameProgressCountsPlayingTimeFromItsLoad()
	{
		Assert.True(GameProgress.LoadFromDisk().TotalPlayingTime < TimeSpan.FromMinutes(1));
		// A loaded progress counts playing time from its load; both of these read well under a
		// minute.
		Assert.True(GameProgress.FromString("v1:5:1000").TotalPlayingTime < TimeSpan.FromMinutes(1));
	}

	[Fact]
	public void AStampThatDoesNotParseThrows()
	{
		PlayerPrefs.SetString("TimeSaved", "not a date");
		Assert.Throws<FormatException>(() => GameDataScript.getSavedTimeStamp());
		PlayerPrefs.SetString("TimeSaved", GameDataScript.zeroDateTime);
		Assert.Equal(DateTime.MinValue, GameDataScript.getSavedTimeStamp());
	}
}

public class GameProgressTests : GameTest
{
	[Fact]
	public void TextAndBytesRoundTripAndMergingKeepsTheHigherValues()
	{
		// The middle field survives the round trip. 90000 reads back as about 90 s, plus the
		// seconds since load.
		GameProgress saved = GameProgress.FromString("GPv3:120:90000");
		GameProgress fromBytes = GameProgress.FromBytes(saved.ToBytes());
		Assert.StartsWith("GPv3:120:", fromBytes.ToString());
		Assert.InRange(fromBytes.TotalPlayingTime.TotalSeconds, 90, 95);

		GameProgress low = GameProgress.FromString("GPv3:10:1000");
		// Merging keeps the higher values from the saved progress.
		low.MergeWith(saved);
		Assert.StartsWith("GPv3:120:", low.ToString());
		Assert.InRange(low.TotalPlayingTime.TotalSeconds, 90, 95);

		saved.SaveToDisk();
		Assert.StartsWith("GPv3:120:", GameProgress.LoadFromDisk().ToString());
	}

	[Fact]
	public void AnUnknownFormatGivesFreshProgress()
	{
		// An unknown prefix logs a parse error and gives fresh progress. With nothing saved on
		// disk, loading does the same.
		Assert.StartsWith("GPv3:0:", GameProgress.FromString("XYZ:5:6").ToString());
		Assert.Contains(Engine.Errors, e => e.Contains("Failed to parse game progress"));
		Assert.StartsWith("GPv3:0:", GameProgress.LoadFromDisk().ToString());
	}
}
