/*
 * Builds each menu scene of the game from code, by the paths and names the game's scripts search
 * for, and attaches the real scripts with their references filled in. Register maps each scene
 * name to its builder, and each builder runs when that name is loaded. Every builder starts with
 * MenuHud, which begins a new scene and makes the camera, HUD root and loading screen that the
 * other paths sit under. Shared helpers make the back button, the hardware-key cursor and
 * tech-point texts. The menu music object is made at most once.
 */
using UnityEngine;

/// <summary>
/// The game's scenes as the host builds them: the objects the scripts look up, by the names and
/// paths the scripts spell, with the real scripts on them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every path below is rooted here, and Program taps the same strings, so a rename must be made
	/// in both files.
	/// </summary>
	const string Hud = "/Main Camera/HUDCamera";

	public static void Register()
	{
		Engine.Scene("MainScene", MainScene);
		Engine.Scene("ChaptersScene", ChaptersScene);
		Engine.Scene("MissionSelectScene", MissionSelectScene);
		Engine.Scene("CharacterScene", CharacterScene);
		Engine.Scene("ControllerSetupScene", ControllerSetupScene);
		// Adds the mission scenes alongside the menu scenes.
		Missions.Register();
	}

	/// <summary>The title scene, first at launch: the scripts that set the app up.</summary>
	static void MainScene()
	{
		// Must run first: it starts the new scene and makes the HUD that the FPS text path sits
		// under.
		MenuHud();
		Kit.Obj("/AndroidUI").Add<HideAndroidButtons>();
		Kit.Obj("/ScreenResolution").Add<ScreenResolutionScript>();
		Kit.Obj("/GoogleAdmobAds").Add<GoogleAdmobAds>();
		ScreenFpsScript fps = Kit.Obj(Hud + "/topHUD/FpsText").Add<ScreenFpsScript>();
		fps.fpsTextMesh = Kit.Text(Hud + "/topHUD/FpsText");
		MenuMusic();
	}

	/// <summary>The menu music player, made once: it outlives scene loads.</summary>
	public static void MenuMusic()
	{
		// If the object already exists from an earlier load, nothing is added, so a second visit
		// to MainScene does not make a second player.
		if (GameObject.Find("/MenuMusic") != null) return;
		GameObject music = Kit.Obj("/MenuMusic");
		music.Add<AudioSource>();
		MenuMusicScript menuMusic = music.Add<MenuMusicScript>();
		menuMusic.menuMusic = Kit.Clip("menuMusic");
		menuMusic.missionStart = Kit.Clip("missionStart");
	}

	static void ChaptersScene()
	{
		MenuHud();
		ChaptersSceneEffects effects = Kit.Obj(Hud).Add<ChaptersSceneEffects>();
		effects.chaptersPanel = Kit.Obj(Hud + "/ChaptersPanel");
		effects.chaptersPanel.Add<SpriteRenderer>();
		effects.scrollListPanel = Kit.Obj(Hud + "/ScrollingList");
		Kit.Obj(Hud + "/ScrollingList/ScrollableArea").Add<tk2dUIScrollableArea>();
		// Five chapter panels in a row at y 0.5, with x = -2 + i: panel 0 sits at -2 and panel 4
		// at 2.
		GameObject[] panels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			string path = Hud + "/ScrollingList/ScrollableArea/Content/ChapterPanel" + i;
			panels[i] = Kit.Button(path).At(-2f + i, 0.5f);
			ChapterSelectButton chapter = panels[i].Add<ChapterSelectButton>();
			// The bg renderer is the one whose colour Program compares with green once the chapter
			// is chosen.
			chapter.bgRenderer = Kit.Obj(path + "/bg").Add<SpriteRenderer>();
			chapter.lockImage = Kit.Obj(path + "/lock");
		}
		effects.nextButton = Kit.Button(Hud + "/NextButton").At(2f, -1.5f);
		effects.nextButton.Add<ChaptersNextButton>();
		effects.backButton = BackButton();
		effects.achivementsButton = Kit.Button(Hud + "/AchievementsButton").At(0.5f, -1.5f);
		effects.leaderboardsButton = Kit.Button(Hud + "/LeaderboardsButton").At(-0.5f, -1.5f);
		effects.circlePlane = Kit.Obj("/CirclePlane");
		ChapterClearTimes clearTimes = Kit.Obj(Hud + "/ClearTimes").Add<ChapterClearTimes>();
		clearTimes.clearTime_Training = Kit.Text(Hud + "/ClearTimes/Training");
		clearTimes.clearTime_Chapter1 = Kit.Text(Hud + "/ClearTimes/Chapter1");
		clearTimes.clearTime_Chapter2 = Kit.Text(Hud + "/ClearTimes/Chapter2");
		clearTimes.clearTime_Chapter3 = Kit.Text(Hud + "/ClearTimes/Chapter3");
		clearTimes.clearTime_Chapter4 = Kit.Text(Hud + "/ClearTimes/Chapter4");
		// The cursor's button list is in this order: the five chapters, then Next, then Back.
		KeyCursor(panels[0], panels[1], panels[2], panels[3], panels[4], effects.nextButton, effects.backButton);
	}

	/// <summary>The list of the chosen chapter's missions, built by MissionSelectionsScript.</summary>
	static void MissionSelectScene()
	{
		MenuHud();
		string list = Hud + "/ScrollingList/ScrollableArea";
		MissionSelectionsScript missions = Kit.Obj(Hud + "/MissionList").Add<MissionSelectionsScript>();
		missions.scrollArea = Kit.Obj(list).Add<tk2dUIScrollableArea>();
		// Made here only so that the scripts can find them by path; Program reads desText for the
		// mission description.
		Kit.Obj(list + "/Content/selectionBubble");
		Kit.Text(Hud + "/DesBackground/desText");

		// The template the mission list copies for each mission; the collider gives each copy an
		// area that taps can hit.
		GameObject panel = Engine.Prefab("missionPanel");
		panel.Add<Collider>().size = new Vector3(2.5f, 0.6f, 0.2f);
		panel.Add<SpriteRenderer>();
		panel.Add<tk2dUIItem>();
		panel.Add<tk2dUISoundItem>();
		GameObject lockImage = Kit.Child(panel, "lock"), circle = Kit.Child(panel, "Circle"), check = Kit.Child(panel, "check"), title = Kit.Child(panel, "title");
		check.Add<Renderer>();
		// The check mark starts hidden, and the panel script holds a reference to it.
		check.Off();
		missionPanelButton script = panel.Add<missionPanelButton>();
		script.lockImage = lockImage;
		script.circleImage = circle;
		script.checkImage = check;
		script.titleText = title.Add<tk2dTextMesh>();
		missions.missionPanelPrefab = panel;

		GameObject back = BackButton();
		// All 21 entries of the cursor's list are the back button, so any index the cursor moves
		// to lands on it.
		GameObject[] keys = new GameObject[21];
		for (int i = 0; i < keys.Length; i++) keys[i] = back;
		KeyCursor(keys);
	}

	/// <summary>The loadout screen: panes of weapons, ammo, upgrades, life and battery, slots and the store.</summary>
	static void CharacterScene()
	{
		MenuHud();
		GameObject lockIcon = Engine.Prefab("lockIcon"), upgradeIcon = Engine.Prefab("upgradeIcon");
		Kit.Obj("/OpenIAB").Add<EG_OpenIAB>();
		// The player model for the loadout screen, placed at (0, -1, 2) with a script that moves
		// it as the screen size changes.
		Mission.Player(new Vector3(0, -1f, 2f)).Add<MovePlayerModelOnScreenSize>();
		Kit.Obj("/CirclePlane");
		GameObject rotateZone = Kit.Obj(Hud + "/RotateZone");
		rotateZone.Add<TouchController>();
		rotateZone.Add<CFRotateCharScript>();
		TechPoints(Hud + "/TechPointsText");

		// Items to equip, in a pane hidden to the left, and the slots they go into.
		string weapons = Hud + "/WeaponsSelection";
		// At x -7.6 the pane sits off the left of the screen until a button brings it in.
		Kit.Obj(weapons).At(-7.6f, 0);
		foreach (string item in new[] { "guns/buttons_Gun1", "guns/buttons_Gun2", "guns/buttons_Gun3",
			"gearsPanel2_B1/buttons_Gun1_Bullet1", "gearsPanel2_B1/buttons_Gun1_Bullet2", "gearsPanel2_B1/buttons_Gun1_Bullet3",
			"gearsPanel2_B2/buttons_Gun2_Bullet1", "gearsPanel2_B2/buttons_Gun2_Bullet2", "gearsPanel2_B2/buttons_Gun2_Bullet3",
			"gearsPanel2_B3/buttons_Gun3_Bullet1", "gearsPanel2_B3/buttons_Gun3_Bullet2", "gearsPanel2_B3/buttons_Gun3_Bullet3",
			"specialGears/buttons_Gear1", "specialGears/buttons_Gear2", "specialGears/buttons_Gear3", "buttons_Bomb1" }) {
			GameObject button = Kit.Button(weapons + "/" + item);
			Kit.Text(weapons + "/" + item + "/count");
			button.Add<AddItemsToSlot>().lockIconPrefab = lockIcon;
			// Only the three guns get the preview script that works on the player model.
			if (item.StartsWith("guns/")) {
				GunSelectionButtonScript preview = button.Add<GunSelectionButtonScript>();
				preview.uiButtonItem = button.GetComponent<tk2dUIItem>();
				preview.playerModel = Kit.Get("/MainPlayer");
			}
		}
		Kit.Button(weapons + "/closeButton").Add<HideWeaponsPanel>();
		// A 4×4 grid from x = 3 + (i % 4) × 0.6 and y = 1 − (i / 4) × 0.6, using integer division;
		// slot 5 lands at (3.6, 0.4) and slot 15 at (4.8, -0.8).
		for (int i = 0; i < 16; i++) Kit.Button(Hud + "/gearsPanel/Slots/Slot" + i).At(3f + i % 4 * 0.6f, 1f - i / 4 * 0.6f).Add<RemoveItemsFromSlot>();
		Kit.Obj("/ButtonSignalEffect").Add<ParticleSystem>();

		// Ammo and bombs to buy, in a pane hidden to the left.
		string ammo = Hud + "/AmmoSelection";
		Kit.Obj(ammo).At(-7.6f, 0);
		// Each pair is a buy button's name and the cost shown on it; the first becomes "TP COST:
		// 50", which Program prints after a purchase.
		foreach (var pair in new[] { ("GetGun1AmmoButton", 50), ("GetTranq1AmmoButton", 100), ("GetGun2AmmoButton", 80),
			("GetGun3AmmoButton", 120), ("GetBomb1AmmoButton", 2000) }) {
			string path = ammo + "/" + pair.Item1;
			GetAmmoButtonScript buy = Kit.Button(path).Add<GetAmmoButtonScript>();
			buy.maxAmmoText = Kit.Text(path + "/max");
			buy.remainingAmmoText = Kit.Text(path + "/remaining");
			buy.costText = Kit.Text(path + "/cost", "TP COST: " + pair.Item2);
			buy.remainingTPText = Kit.Text(path + "/tp");
		}

		// Upgrades bought with tech points, and their dialog, hidden off screen.
		GameObject dialog = Kit.Obj(Hud + "/UpgradeDialog").At(9, -6, -0.78f);
		UpgradeDialogScript dialogScript = dialog.Add<UpgradeDialogScript>();
		dialogScript.techPointsText = TechPoints(Hud + "/UpgradeDialog/TechPointsTextDialog");
		dialogScript.titleText = Kit.Text(Hud + "/UpgradeDialog/title");
		dialogScript.costText = Kit.Text(Hud + "/UpgradeDialog/cost");
		dialogScript.descriptionText = Kit.Text(Hud + "/UpgradeDialog/description");
		SpriteRenderer icon = Kit.Obj(Hud + "/UpgradeDialog/icon").Add<SpriteRenderer>();
		// OK and Cancel share the upgrade pane and the dialog's tech-point and cost texts, so both
		// see the same values the dialog shows.
		foreach (string name in new[] { "OKButton", "CancelButton" }) {
			UpgradeDialogOkCancel okCancel = Kit.Button(Hud + "/UpgradeDialog/" + name).Add<UpgradeDialogOkCancel>();
			okCancel.upgradePane = Kit.Obj(Hud + "/WeaponsUpgrades");
			okCancel.techPointsText = dialogScript.techPointsText;
			okCancel.costText = dialogScript.costText;
		}
		Kit.Obj(Hud + "/WeaponsUpgrades").At(0, -6f);
		// Thirty upgrade buttons; each takes its sprite by its own name and shares the icon
		// prefabs, the dialog and the dialog's icon renderer.
		foreach (string name in new[] { "buttons_Gun1", "buttons_Gun1_Bullet1", "buttons_Gun1_Bullet2", "buttons_Gun1_Bullet1_UP1",
			"buttons_Gun1_Bullet1_UP2", "buttons_Gun1_Bullet3", "buttons_Gun1_Bullet1_UP3", "buttons_Gun2", "buttons_Gun2_UP1",
			"buttons_Gun2_Bullet1", "buttons_Gun2_UP2", "buttons_Gun2_Bullet2", "buttons_Gun2_UP3", "buttons_Gun2_Bullet3",
			"buttons_Gun3", "buttons_Gun3_Bullet1", "buttons_Gun3_UP1", "buttons_Gun3_Bullet2", "buttons_Gun3_UP2", "buttons_Gun3_UP3",
			"buttons_Gun3_Bullet3", "buttons_Bomb1", "buttons_Bomb1_UP1", "buttons_Bomb1_UP2", "buttons_Armor1", "buttons_Armor2",
			"buttons_Armor3", "buttons_Gear1", "buttons_Gear2", "buttons_Gear3" }) {
			GameObject button = Kit.Button(Hud + "/WeaponsUpgrades/" + name);
			button.GetComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
			UpgradeButton upgrade = button.Add<UpgradeButton>();
			upgrade.updateIconPrefab = upgradeIcon;
			upgrade.lockIconPrefab = lockIcon;
			upgrade.upgradeDialog = dialog;
			upgrade.iconSlotSprite = icon;
		}

		// Life and battery refills, in a dialog hidden to the right.
		Kit.Obj(Hud + "/LifeBattDialog").At(9, 0);
		Kit.Button(Hud + "/LifeBattDialog/healButton").Add<RecoverHealthBattScript>();
		Kit.Button(Hud + "/LifeBattDialog/chargeButton").Add<RecoverHealthBattScript>();

		// The store of tech points, hidden off screen.
		Kit.Obj(Hud + "/MoreTechPoints").At(-8.47f, -5.98f, -0.75f);
		foreach (string offer in new[] { "ItemOffer_1", "ItemOffer_2", "ItemOffer_3", "ItemOffer_4", "ItemOffer_5",
			"freeOffer_1", "freeOffer_2", "freeOffer_3", "freeOffer_4" })
			Kit.Button(Hud + "/MoreTechPoints/" + offer).Add<TechPointsPurchaseButton>().priceText = Kit.Text(Hud + "/MoreTechPoints/" + offer + "/price", "Buy");
		Kit.Button(Hud + "/MoreTechPoints/closeButton").Add<MoreTechPointsButton>();

		CharacterSceneEffects effects = Kit.Obj(Hud).Add<CharacterSceneEffects>();
		effects.mainCamera = Kit.Obj("/Main Camera");
		effects.titleText = Kit.Text(Hud + "/title", "LOADOUT").gameObject;
		effects.playerStats = Kit.Obj(Hud + "/playerStats");
		effects.baseArmorPanel = Kit.Obj(Hud + "/baseArmor");
		effects.slotsPanel = Kit.Obj(Hud + "/gearsPanel");
		effects.ammoButton = Kit.Button(Hud + "/AmmoButton").At(-3f, -2f);
		effects.ammoButton.Add<ShowHideGetAmmoScript>();
		effects.upgradesButton = Kit.Button(Hud + "/UpgradesButton").At(-2f, -2f);
		effects.upgradesButton.Add<ShowUpgradesPanelScript>();
		effects.startButton = Kit.Button(Hud + "/StartButton").At(2f, -2f);
		effects.startButton.Add<StartButtonScript>();
		effects.backButton = BackButton();
		effects.planeObj = Kit.Obj("/plane");
		effects.truckObk = Kit.Obj("/truck");
		// The life and battery button has no field on the effects script; it opens the dialog
		// placed to the right.
		Kit.Button(Hud + "/LifeBattButton").At(3f, -2f).Add<LifeBattDialogScript>();

		// Life, armour and battery, and the base armours to choose from.
		LifeDisplayScript life = effects.playerStats.Add<LifeDisplayScript>();
		life.lifeLine = Kit.Obj(Hud + "/playerStats/lifeLine");
		life.extFrame = Kit.Obj(Hud + "/playerStats/extFrame");
		life.battLine = Kit.Obj(Hud + "/playerStats/battLine");
		life.lifeText = Kit.Text(Hud + "/playerStats/life");
		life.armorText = Kit.Text(Hud + "/playerStats/armor");
		life.batteryText = Kit.Text(Hud + "/playerStats/battery");
		tk2dTextMesh armorName = Kit.Text(Hud + "/baseArmor/armorName"), slots = Kit.Text(Hud + "/baseArmor/availableSlots");
		tk2dTextMesh locked = Kit.Text(Hud + "/baseArmor/locked", "LOCKED");
		for (int i = 0; i < 4; i++) {
			// Four base armours at x -1.5, -0.5, 0.5 and 1.5, all sharing one arrow, one name
			// text, one slot count and one locked text.
			BaseGearButtonScript armour = Kit.Button(Hud + "/baseArmor/buttons_Armor" + i).At(-1.5f + i, 0).Add<BaseGearButtonScript>();
			armour.startButton = effects.startButton;
			armour.selectionArrow = Kit.Obj(Hud + "/baseArmor/arrow").transform;
			armour.armorText = armorName;
			armour.availableSlot = slots;
			armour.lockedText = locked;
			// Fills the public fields slot1 to slot15 by name with the transforms Slot1 to Slot15,
			// while Slot0 is set through none of them; if a field of that name is missing,
			// GetField returns null and SetValue throws.
			for (int n = 1; n <= 15; n++)
				typeof(BaseGearButtonScript).GetField("slot" + n).SetValue(armour, Kit.Get(Hud + "/gearsPanel/Slots/Slot" + n).transform);
			armour.lifeDisplay = life;
		}
		Kit.Button(Hud + "/MoreTPButton").At(0f, 2f).Add<MoreTechPointsButton>();
		KeyCursor(effects.startButton, effects.backButton, effects.ammoButton, effects.upgradesButton);
	}

	/// <summary>
	/// A text mesh that also carries the tech-point display script; it serves both the main counter
	/// and the upgrade dialog's counter.
	/// </summary>
	static tk2dTextMesh TechPoints(string path)
	{
		tk2dTextMesh text = Kit.Text(path);
		text.gameObject.Add<UpdateTechPointsDisplay>();
		return text;
	}

	/// <summary>
	/// The gamepad remap screen. No script in the game opens it (its settings menu is not among
	/// them); the host loads it by this name.
	/// </summary>
	static void ControllerSetupScene()
	{
		MenuHud();
		GameObject pad = Kit.Obj("/XControlSetup");
		// An 8×4 collider makes the whole pad one tap target, which Program uses before a remap
		// button is tapped.
		pad.Add<Collider>().size = new Vector3(8f, 4f, 0.1f);
		pad.Add<tk2dUIItem>();
		XControlSetup setup = pad.Add<XControlSetup>();
		// Each remap button is placed at z -0.5 and gets its own remap script, and setup keeps a
		// reference to it.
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
		// The two sticks are plain objects with no remap script.
		setup.buttonANALOG_L = Kit.Obj("/XControlSetup/analog_L").At(-2f, 0f);
		setup.buttonANALOG_R = Kit.Obj("/XControlSetup/analog_R").At(1f, -1f);
		// The remap dialog is hidden off screen at the same spot as the upgrade dialog; Program
		// reads its two texts.
		setup.dialog = Kit.Obj(Hud + "/DialogControlRemap").At(9f, -6f, -0.78f).Add<DialogControlRemap>();
		setup.dialog.buttonToMapText = Kit.Text(Hud + "/DialogControlRemap/buttonToMap");
		setup.dialog.keyPressedText = Kit.Text(Hud + "/DialogControlRemap/keyPressed");
	}

	/// <summary>What every menu scene has: the cameras and the loading screen.</summary>
	static void MenuHud()
	{
		// Everything after this goes into the new scene, so it must come first.
		Kit.NewScene();
		GameObject camera = Kit.Obj("/Main Camera").At(0, 0, -10);
		camera.Add<Camera>();
		camera.Add<HudCameraRedraw>();
		// The HUD root sits under the camera's path at z 10, so every HUD path starts from the
		// camera.
		Kit.HudCamera(Kit.Obj(Hud).At(0, 0, 10));
		Kit.Obj(Hud + "/topHUD").Add<HudScript>();
		LoadingScreen(Hud);
	}

	/// <summary>The loading screen under a HUD, with its truck and plane images and its text.</summary>
	public static void LoadingScreen(string hud)
	{
		GameObject loading = Kit.Obj(hud + "/LoadingScreen");
		loading.Add<SpriteRenderer>();
		LoadingScreen screen = loading.Add<LoadingScreen>();
		screen.truckLoadingImage = Kit.Sprite("truckLoading");
		screen.planeLoadingImage = Kit.Sprite("planeLoading");
		screen.loadingText = Kit.Text(hud + "/LoadingScreen/LoadingText", "LOADING");
		// The loading text starts switched off.
		screen.loadingText.gameObject.Off();
	}

	static GameObject BackButton()
	{
		// One back button per scene at (-2, -1.6); Program taps this path to step back through
		// scenes.
		GameObject back = Kit.Button(Hud + "/BackButton").At(-2f, -1.6f);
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
		// The cursor uses the main camera as the origin of its ray.
		keys.rayCastPoint = Kit.Obj("/Main Camera");
	}
}
