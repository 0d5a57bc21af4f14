using UnityEngine;

/// <summary>
/// The game's scenes as the host builds them: the objects the scripts look up, by the names and
/// paths the scripts spell, with the real scripts on them.
/// </summary>
public static class Scenes
{
	const string Hud = "/Main Camera/HUDCamera";

	public static void Register()
	{
		Engine.Scene("MainScene", MainScene);
		Engine.Scene("ChaptersScene", ChaptersScene);
		Engine.Scene("MissionSelectScene", MissionSelectScene);
		Engine.Scene("CharacterScene", CharacterScene);
	}

	/// <summary>The title scene, first at launch: the scripts that set the app up.</summary>
	static void MainScene()
	{
		MenuHud();
		Kit.Obj("/AndroidUI").Add<HideAndroidButtons>();
		Kit.Obj("/ScreenResolution").Add<ScreenResolutionScript>();
		Kit.Obj("/GoogleAdmobAds").Add<GoogleAdmobAds>();
		ScreenFpsScript fps = Kit.Obj(Hud + "/topHUD/FpsText").Add<ScreenFpsScript>();
		fps.fpsTextMesh = Kit.Text(Hud + "/topHUD/FpsText");
		if (GameObject.Find("/MenuMusic") == null) {
			GameObject music = Kit.Obj("/MenuMusic");
			music.Add<AudioSource>();
			MenuMusicScript menuMusic = music.Add<MenuMusicScript>();
			menuMusic.menuMusic = Kit.Clip("menuMusic");
			menuMusic.missionStart = Kit.Clip("missionStart");
		}
	}

	static void ChaptersScene()
	{
		MenuHud();
		ChaptersSceneEffects effects = Kit.Obj(Hud).Add<ChaptersSceneEffects>();
		effects.chaptersPanel = Kit.Obj(Hud + "/ChaptersPanel");
		effects.chaptersPanel.Add<SpriteRenderer>();
		effects.scrollListPanel = Kit.Obj(Hud + "/ScrollingList");
		Kit.Obj(Hud + "/ScrollingList/ScrollableArea").Add<tk2dUIScrollableArea>();
		GameObject[] panels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			string path = Hud + "/ScrollingList/ScrollableArea/Content/ChapterPanel" + i;
			panels[i] = Kit.Button(path).At(-2f + i, 0.5f);
			ChapterSelectButton chapter = panels[i].Add<ChapterSelectButton>();
			chapter.bgRenderer = Kit.Obj(path + "/bg").Add<SpriteRenderer>();
			chapter.lockImage = Kit.Obj(path + "/lock");
		}
		effects.nextButton = Kit.Button(Hud + "/NextButton").At(2f, -1.5f);
		effects.nextButton.Add<ChaptersNextButton>();
		effects.backButton = BackButton();
		effects.achivementsButton = Kit.Button(Hud + "/AchievementsButton").At(0.5f, -1.5f);
		effects.leaderboardsButton = Kit.Button(Hud + "/LeaderboardsButton").At(-0.5f, -1.5f);
		effects.circlePlane = Kit.Obj("/CirclePlane");
		KeyCursor(panels[0], panels[1], panels[2], panels[3], panels[4], effects.nextButton, effects.backButton);
	}

	static void MissionSelectScene()
	{
		MenuHud();
		KeyCursor(BackButton());
	}

	/// <summary>The loadout screen.</summary>
	static void CharacterScene()
	{
		MenuHud();
		GameObject start = Kit.Button(Hud + "/StartButton").At(2f, -1.5f);
		start.Add<StartButtonScript>();
		KeyCursor(start, BackButton());
	}

	/// <summary>What every menu scene has: the cameras and the loading screen.</summary>
	static void MenuHud()
	{
		Kit.NewScene();
		GameObject camera = Kit.Obj("/Main Camera").At(0, 0, -10);
		camera.Add<Camera>();
		camera.Add<HudCameraRedraw>();
		Kit.Obj(Hud).At(0, 0, 10).Add<Camera>();
		Kit.Obj(Hud + "/topHUD").Add<HudScript>();
		GameObject loading = Kit.Obj(Hud + "/LoadingScreen");
		loading.Add<SpriteRenderer>();
		LoadingScreen screen = loading.Add<LoadingScreen>();
		screen.truckLoadingImage = Kit.Sprite("truckLoading");
		screen.planeLoadingImage = Kit.Sprite("planeLoading");
		screen.loadingText = Kit.Text(Hud + "/LoadingScreen/LoadingText", "LOADING");
		screen.loadingText.gameObject.Off();
	}

	static GameObject BackButton()
	{
		GameObject back = Kit.Button(Hud + "/BackButton").At(-2f, -1.5f);
		back.Add<SquareBackButton>();
		return back;
	}

	/// <summary>The hardware-key cursor over the scene's buttons.</summary>
	static void KeyCursor(params GameObject[] buttons)
	{
		GameObject cursor = Kit.Obj(Hud + "/KeyCursor");
		cursor.Add<ParticleSystem>();
		cursor.Add<Renderer>();
		KeyControls keys = cursor.Add<KeyControls>();
		keys.buttonList = buttons;
		keys.rayCastPoint = Kit.Obj("/Main Camera");
	}
}
