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
		Engine.Scene("ControllerSetupScene", ControllerSetupScene);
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

	/// <summary>
	/// The gamepad remap screen. No script in the game opens it (its settings menu is not among
	/// them); the host loads it by this name.
	/// </summary>
	static void ControllerSetupScene()
	{
		MenuHud();
		GameObject pad = Kit.Obj("/XControlSetup");
		pad.Add<Collider>().size = new Vector3(8f, 4f, 0.1f);
		pad.Add<tk2dUIItem>();
		XControlSetup setup = pad.Add<XControlSetup>();
		GameObject Remap(string name, float x, float y)
		{
			GameObject button = Kit.Button("/XControlSetup/" + name).At(x, y, -0.5f);
			button.Add<RemapButtonScript>();
			return button;
		}
		setup.buttonA = Remap("button_A", 2.5f, -0.5f);
		setup.buttonB = Remap("button_B", 3f, 0f);
		setup.buttonX = Remap("button_X", 2f, 0f);
		setup.buttonY = Remap("button_Y", 2.5f, 0.5f);
		setup.buttonLB = Remap("button_LB", -2.5f, 1.5f);
		setup.buttonRB = Remap("button_RB", 2.5f, 1.5f);
		setup.buttonBACK = Remap("button_BACK", -0.5f, 0f);
		setup.buttonSTART = Remap("button_START", 0.5f, 0f);
		setup.buttonLEFT = Remap("button_HAT_LEFT", -3f, -1f);
		setup.buttonRIGHT = Remap("button_HAT_RIGHT", -2f, -1f);
		setup.buttonUP = Remap("button_HAT_UP", -2.5f, -0.5f);
		setup.buttonDOWN = Remap("button_HAT_DOWN", -2.5f, -1.5f);
		setup.buttonAL_H = Remap("button_AL_H", -2.5f, 0.5f);
		setup.buttonAL_V = Remap("button_AL_V", -1.5f, 0.5f);
		setup.buttonAR_H = Remap("button_AR_H", 0.5f, -1f);
		setup.buttonAR_V = Remap("button_AR_V", 1.5f, -1f);
		setup.buttonANALOG_L = Kit.Obj("/XControlSetup/analog_L").At(-2f, 0f);
		setup.buttonANALOG_R = Kit.Obj("/XControlSetup/analog_R").At(1f, -1f);
		setup.dialog = Kit.Obj(Hud + "/DialogControlRemap").At(9f, -6f, -0.78f).Add<DialogControlRemap>();
		setup.dialog.buttonToMapText = Kit.Text(Hud + "/DialogControlRemap/buttonToMap");
		setup.dialog.keyPressedText = Kit.Text(Hud + "/DialogControlRemap/keyPressed");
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
