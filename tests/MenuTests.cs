/*
 * Checks app launch and the menu flow. LaunchTests covers launch settings, sign-in and ads.
 * MenuTests covers the chain of back buttons, mission loading images and scene names, chapter
 * selection and the Start button. Saved prefs outlive Restart through the test's data folder, so a
 * second launch or a point balance can be checked after one.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void LaunchSetsTheAppUpAndSignsInOnce()
	{
		// Prefs are written and saved, then Restart makes the launch read them as a returning
		// player's would.
		PlayerPrefs.SetString("TotalPlaytime", "01:00:00");
		PlayerPrefs.SetInt("MusicSet", 0);
		PlayerPrefs.Save();
		Restart();

		Engine.LoadScene("MainScene");
		Engine.Step(2);

		Assert.True(GameDataScript.totalPlayingTime() >= TimeSpan.FromHours(1));
		// Launch writes the prefs file into the test's data folder.
		Assert.Contains("TotalTechPoints", File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.json")));
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(854, Screen.width);
		Assert.False(BannerView.Latest.Shown);
		Assert.True(InterstitialAd.Latest.IsLoaded());
		Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith("getDecorView().setSystemUiVisibility(4102)"));
		Assert.False(GameDataScript.isMusicOn);
		Assert.False(GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>().isPlaying);
		Assert.True(PlayGamesPlatform.Instance.authenticated);
		Assert.True(GameDataScript.getGplayAutoLoginOnceFlag());

		PlayerPrefs.Save();
		// A second launch, with the sign-in flag saved, does not sign in again.
		Restart();
		Engine.LoadScene("MainScene");
		Engine.Step(2);
		Assert.False(PlayGamesPlatform.Instance.authenticated);
	}

	[Fact]
	public void WithTheNoAdsFlagNoAdIsLoadedOrShown()
	{
		GameDataScript.setNoAdsFlag();
		// With no ads, loading MainScene creates no new interstitial, and the show calls leave any
		// earlier one closed.
		InterstitialAd before = InterstitialAd.Latest;
		Engine.LoadScene("MainScene");
		Engine.Step(2);
		Assert.Same(before, InterstitialAd.Latest);
		GoogleAdmobAds.ShowInterstitialAd();
		GoogleAdmobAds.ShowRectangleAd();
		Assert.True(before == null || !before.Open);
	}

	[Fact]
	public void TheInterstitialShowsWhenLoadedAndReloadsWhenClosed()
	{
		Engine.LoadScene("MainScene");
		Engine.Step(2);
		InterstitialAd first = InterstitialAd.Latest;
		GoogleAdmobAds.ShowRectangleAd();
		Assert.True(BannerView.Latest.Shown);

		// Showing the interstitial hides the banner and pauses audio. Closing it destroys it,
		// loads a fresh one and resumes audio.
		GoogleAdmobAds.ShowInterstitialAd();
		Assert.True(first.Open);
		Assert.False(BannerView.Latest.Shown);
		Assert.True(AudioListener.pause);

		first.Close();
		Assert.True(first.Destroyed);
		Assert.NotSame(first, InterstitialAd.Latest);
		Assert.True(InterstitialAd.Latest.IsLoaded());
		Assert.False(AudioListener.pause);
		GoogleAdmobAds.ShowRectangleAd();
		GoogleAdmobAds.HideRectangleAd();
		Assert.False(BannerView.Latest.Shown);
	}
}

public class MenuTests : GameTest
{
	const string Hud = "/Main Camera/HUDCamera";
	const string Panels = Hud + "/ScrollingList/ScrollableArea/Content/ChapterPanel";

	[Fact]
	public void TheBackButtonStepsBackToTheMainScene()
	{
		Engine.LoadScene("CharacterScene");
		Seconds(2.5f);
		// Back plays only the "up" sound. This first tap already leaves CharacterScene, so the
		// loop taps only from its second scene on, one frame per step.
		Kit.Tap(Hud + "/BackButton");
		Assert.Equal(new[] { "up" }, GameObject.Find(Hud + "/BackButton").GetComponent<tk2dUISoundItem>().Played.ToArray());
		foreach (string scene in new[] { "MissionSelectScene", "ChaptersScene", "MainScene" }) {
			if (scene != "MissionSelectScene") Kit.Tap(Hud + "/BackButton");
			Engine.Step();
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Assert.True(SquareBackButton.isBackButton);
	}

	[Theory]
	[InlineData("Training", "Training_3", "Training_3", "truckLoading")]
	[InlineData("Chapter1", "Mission_4", "Mission_4", "planeLoading")]
	[InlineData("Chapter3", "Mission_5", "Chapter3-Mission_5", "planeLoading")]
	public void TheSelectedMissionLoadsBehindItsLoadingImage(string chapter, string mission, string scene, string image)
	{
		Engine.LoadScene("CharacterScene");
		Engine.Step();
		// Time is frozen first, to show that loading the mission sets the time scale back to 1.
		Time.timeScale = 0;
		GameDataScript.selectedChapterString = chapter;
		GameDataScript.selectedMissionString = mission;
		GameObject loading = GameObject.Find(Hud + "/LoadingScreen");
		loading.GetComponent<LoadingScreen>().LoadSelectedMission();

		Assert.True(loading.renderer.enabled);
		// Training uses the truck image and the chapters the plane. Chapter1's scene bears the
		// mission name alone, while Chapter3's is prefixed with the chapter.
		Assert.Equal(image, loading.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1f, Time.timeScale);
		Engine.Step();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void AChapterTapSelectsItAndNextOpensTheMissionsAfterItsEffect()
	{
		Engine.LoadScene("ChaptersScene");
		Seconds(0.3f);
		// At 0.3 s a panel still refuses a tap; after 1.8 s the panels take taps.
		Assert.False(Kit.Get(Panels + "1").GetComponent<tk2dUIItem>().Tap());
		Seconds(1.5f);

		Kit.Tap(Panels + "4");
		// Panel 4 selects Training and panel 1 selects Chapter1, and only the selected panel turns
		// green.
		Assert.Equal("Training", GameDataScript.selectedChapterString);
		Kit.Tap(Panels + "1");
		Engine.Step();
		Assert.Equal("Chapter1", GameDataScript.selectedChapterString);
		Assert.Equal(Color.green, Kit.Get(Panels + "1/bg").GetComponent<SpriteRenderer>().color);
		Assert.NotEqual(Color.green, Kit.Get(Panels + "0/bg").GetComponent<SpriteRenderer>().color);

		Kit.Tap(Hud + "/NextButton");
		// 0.9 s after Next the scene has not changed and the panel is scaled to about 5; 0.2 s
		// more loads mission select.
		Seconds(0.9f);
		Assert.Equal("ChaptersScene", Application.loadedLevelName);
		Assert.Equal(5f, Kit.Get(Hud + "/ChaptersPanel").transform.localScale.x, 1);
		Seconds(0.2f);
		Assert.Equal("MissionSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void StartStopsTheMenuMusicPlaysTheJingleLoadsTheMissionAndSaves()
	{
		Engine.LoadScene("MainScene");
		Engine.Step();
		// The menu music started in MainScene is still playing after CharacterScene loads.
		MenuMusicScript music = GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>();
		Engine.LoadScene("CharacterScene");
		Seconds(2.5f);
		Assert.True(music.isPlaying);
		GameDataScript.selectedChapterString = "Chapter2";
		GameDataScript.selectedMissionString = "Mission_7";
		GameDataScript.creditTechPoints(5);

		Kit.Tap(Hud + "/StartButton");
		Assert.False(music.isPlaying);
		Assert.Equal("missionStart", music.audio.OneShots[0].name);
		Engine.Step();
		Assert.Equal("Chapter2-Mission_7", Application.loadedLevelName);
		Restart();
		// The five points credited before Start are still there after Restart, so Start saved
		// them.
		Assert.Equal(3005, GameDataScript.getRemainingTechPoints());
	}
}
