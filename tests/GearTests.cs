/*
 * Exercises armour and gear through the game's own screens. The loadout screen opened by
 * OpenLoadout covers the armour, life and battery tests. A live Chapter1 Mission_2 field covers
 * the gear panel, shield, battery-drained gear, enemy locator, suit, bomb and melee. Each test
 * seeds saved data through GameDataScript setters before its scene starts, because the screens
 * read that data on load. It then drives taps, frames and seconds of game time, and reads the
 * outcome back from scene objects and from GameDataScript.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadoutArmorTests : GameTest
{
	const string Hud = "/Main Camera/HUDCamera";

	[Fact]
	public void AnOwnedArmourIsWornAndSavedALockedOneBlocksTheStart()
	{
		// Armour 1 must be owned before its button is tapped; armour 2 is left locked for the
		// second half of the test.
		GameDataScript.setUnlockArmor(1);
		OpenLoadout();
		Assert.Equal("BASE ARMOR", Kit.TextOf(Hud + "/baseArmor/armorName"));

		Kit.Tap(Hud + "/baseArmor/buttons_Armor1");
		Assert.Equal(1, GameDataScript.getSelectedBaseArmor());
		Assert.Equal("HEAVY ARMOR", Kit.TextOf(Hud + "/baseArmor/armorName"));
		Assert.Equal("AVAILABLE SLOTS (10)", Kit.TextOf(Hud + "/baseArmor/availableSlots"));
		// The armour stat reads 15 with the heavy armour, against the 7 the base armour shows in
		// the life and battery test.
		Assert.Equal("15", Kit.TextOf(Hud + "/playerStats/armor"));
		Assert.Equal("redVestTexture", Kit.Get("/MainPlayer/texture").renderer.material.mainTexture.name);

		// Picking the locked armour 2 shows the lock and greys and disables Start, yet the saved
		// choice stays at 1.
		Kit.Tap(Hud + "/baseArmor/buttons_Armor2");
		Assert.True(Kit.Get(Hud + "/baseArmor/locked").activeSelf);
		Assert.False(Kit.Get(Hud + "/StartButton").collider.enabled);
		Assert.Equal(Color.gray, Kit.Get(Hud + "/StartButton").renderer.material.color);
		Assert.Equal(1, GameDataScript.getSelectedBaseArmor());
	}

	[Fact]
	public void SwitchingArmourFreesTheSlotsOfTheOneBefore()
	{
		GameDataScript.setUnlockArmor(1);
		GameDataScript.setUnlockedGun1Addons(1);
		GameDataScript.setUnlockedGun2Addons(1);
		// Entry 0 of the list is the "zero" placeholder, so the gun sits in slot 1; the list is
		// stored for armour 0 before the screen opens, so it is loaded into the slots.
		GameDataScript.setArmorItems(0, new System.Collections.Generic.List<string> { "zero", "buttons_Gun1" });
		OpenLoadout();
		RemoveItemsFromSlot slot = Kit.Get(Hud + "/gearsPanel/Slots/Slot1").GetComponent<RemoveItemsFromSlot>();
		Assert.True(slot.isSlotTaken);
		Kit.Tap(Hud + "/baseArmor/buttons_Armor1");
		// One more frame lets the slot drop its copy before childCount is read.
		Engine.Step();
		Assert.False(slot.isSlotTaken);
		Assert.Equal(0, slot.transform.childCount);

		// The base armour's list, now shorter, stops before the heavy armour's second item: it goes too.
		Kit.Tap(Hud + "/WeaponsSelection/guns/buttons_Gun1");
		Kit.Tap(Hud + "/WeaponsSelection/guns/buttons_Gun2");
		RemoveItemsFromSlot second = Kit.Get(Hud + "/gearsPanel/Slots/Slot2").GetComponent<RemoveItemsFromSlot>();
		Assert.True(second.isSlotTaken);
		// Armour 0's list is cut back to the placeholder alone after the two guns were placed
		// under armour 1.
		GameDataScript.setArmorItems(0, new System.Collections.Generic.List<string> { "zero" });
		Kit.Tap(Hud + "/baseArmor/buttons_Armor0");
		Engine.Step();
		Assert.False(second.isSlotTaken);
		Assert.Equal(0, second.transform.childCount);
	}

	[Fact]
	public void LifeAndBatteryShowAndRegenerateAlsoForTheTimeAway()
	{
		GameDataScript.setRemainingLife(100);
		GameDataScript.setRemainingBattery(100);
		// Regeneration is dated 41 s back; at one life point per four seconds that gives 10
		// points, so 100 shows as 110.
		GameDataScript.setRegenStartTime(GameDataScript.getCurrentTimeSec() - 41);
		OpenLoadout();
		Assert.Equal("110", Kit.TextOf(Hud + "/playerStats/life"));
		Assert.Equal("7", Kit.TextOf(Hud + "/playerStats/armor"));
		// 41 + 4.1 s makes 45.1 s, eleven full four-second steps, so life reads 111. The battery
		// is still 100 here and reaches 101 only three seconds later, so it gains far more slowly
		// than life.
		Seconds(4.1f);
		Assert.Equal(111, GameDataScript.getRemainingLife());
		Assert.Equal(100, GameDataScript.getRemainingBattery());
		Seconds(3f);
		Assert.Equal(101, GameDataScript.getRemainingBattery());
		Assert.Equal(112, GameDataScript.getRemainingLife());

		// Back in the app at once: the time already counted is not counted again.
		Engine.Focus(false);
		Engine.Focus(true);
		Assert.Equal(112, GameDataScript.getRemainingLife());

		// Back a month less an hour later: the clock of the month has wrapped.
		PlayerPrefs.SetInt("PlayerMaxLife", 10000000);
		// A start an hour ahead of now is read as a month less an hour ago. With 30 days, away is
		// 2,588,400 s, or about 647,100 points at one per four seconds, with one point of slack
		// each way for rounding.
		GameDataScript.setRegenStartTime(GameDataScript.getCurrentTimeSec() + 3600);
		Engine.Focus(false);
		Engine.Focus(true);
		System.DateTime lastMonth = System.DateTime.Now.AddMonths(-1);
		int away = System.DateTime.DaysInMonth(lastMonth.Year, lastMonth.Month) * 24 * 3600 - 3600;
		Assert.InRange(GameDataScript.getRemainingLife(), 112 + away / 4 - 1, 112 + away / 4 + 1);
	}

	[Fact]
	public void BelowFiftyLifeThePlayerLiesDownAndStandsAgainAtFifty()
	{
		// At 49 the player starts lying down; 8.1 s adds two points, reaching 51, and by then he
		// is up again.
		GameDataScript.setRemainingLife(49);
		OpenLoadout();
		RpgCharachterScript player = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		Assert.True(player.isIdleSleeping);
		Assert.Equal("Idle_Down01", player.animation.Current);
		Seconds(8.1f);
		Assert.Equal(51, GameDataScript.getRemainingLife());
		Assert.False(player.isIdleSleeping);
	}
}

public class MissionGearTests : GameTest
{
	const string Gears = "/HUDCamera/gearsPanel/";

	/// <summary>
	/// Read from GameDataScript each time, since entering the suit swaps the object it names.
	/// </summary>
	GameObject Player { get { return GameDataScript.mainPlayer; } }

	/// <summary>
	/// Stores the loadout, placeholder first, for whichever armour is selected, so a test that
	/// selects an armour beforehand gets its items there; then it loads the mission and runs 15
	/// more frames.
	/// </summary>
	void Mission(params string[] items)
	{
		KeyControls.isHardwareKeysEnabled = true;
		var loadout = new System.Collections.Generic.List<string> { "zero" };
		loadout.AddRange(items);
		GameDataScript.setArmorItems(GameDataScript.getSelectedBaseArmor(), loadout);
		PlayMission("Chapter1", "Mission_2");
		Engine.Step(15);
	}

	/// <summary>
	/// Each gear tap is followed by 1.1 s so a sliding pane ends its move before the next
	/// assertion.
	/// </summary>
	static void Tap(string button)
	{
		Kit.Tap(Gears + button);
		Seconds(1.1f);
	}

	[Fact]
	public void TheGearPanelSwitchesGunAndBullet()
	{
		Mission("buttons_Gun1", "buttons_Gun2");
		GunSelectionScript guns = Player.GetComponent<GunSelectionScript>();
		Assert.Equal(1, guns.selectedGunIndex);
		Tap("buttonSlideGun");
		// The open gun pane sits at x 3.7 and, after a gun is chosen, slides back to 4.95;
		// positions compare to three decimals.
		Assert.Equal(3.7f, Kit.Get(Gears + "gearsPanel1").transform.localPosition.x, 3);
		Tap("gearsPanel1/buttons_Gun2");
		Assert.Equal(2, guns.selectedGunIndex);
		Assert.True(Kit.Get("/MainPlayer/gun2").activeSelf);
		Assert.Equal(4.95f, Kit.Get(Gears + "gearsPanel1").transform.localPosition.x, 3);

		// These taps make gun 1 the selected gun again before the bullet pane is opened.
		Tap("gearsPanel1/buttons_Gun1");
		Tap("buttonSlideGun");
		Tap("gearsPanel1/buttons_Gun1");
		Tap("buttonSlideBullet");
		Tap("gearsPanel2_B1/buttons_Gun1_Bullet2");
		// Bullet 2 turns on both the laser and the suppressor models; tapping it again turns the
		// laser off.
		Assert.True(Kit.Get("/MainPlayer/gun1Laser").activeSelf);
		Assert.True(Kit.Get("/MainPlayer/gun1Supp").activeSelf);
		Tap("gearsPanel2_B1/buttons_Gun1_Bullet2");
		Assert.False(Kit.Get("/MainPlayer/gun1Laser").activeSelf);

	}

	[Fact]
	public void AGunModelShownAlreadyIsTakenAndTheOthersHidden()
	{
		GameDataScript.setArmorItems(0, new System.Collections.Generic.List<string> { "zero", "buttons_Gun1" });
		// Both models are switched on inside the build callback, before any frame runs, so gun
		// selection meets two shown models while only gun 1 is in the loadout.
		GameObject player = PlayerOnField("Chapter1", "Mission_2", Vector3.zero, _ => {
			Kit.Get("/MainPlayer/gun1").SetActive(true);
			Kit.Get("/MainPlayer/gun2").SetActive(true);
		});
		Assert.Same(Kit.Get("/MainPlayer/gun1").transform, player.GetComponent<GunSelectionScript>().selectedGunModel);
		Assert.False(Kit.Get("/MainPlayer/gun2").activeSelf);
	}

	[Fact]
	public void TheBattleArmoursShieldGoesOnAndOffButNotInTheSuit()
	{
		// Armour 2 is selected before Mission reads the selected armour, so the gun is stored
		// under it.
		GameDataScript.setSelectedBaseArmor(2);
		Mission("buttons_Gun1");
		GameObject shield = Kit.Get("/SphereShield");
		Assert.False(shield.activeSelf);
		Tap("buttonSlideArmor");
		Tap("gearsPanel3/buttons_Armor2");
		Assert.True(shield.activeSelf);
		Assert.True(GameDataScript.armorSetting.isOn);
		Assert.Equal("dragonSkinTexture", Kit.Get("/MainPlayer/texture").renderer.material.mainTexture.name);
		Tap("gearsPanel3/buttons_Armor2");
		Assert.False(shield.activeSelf);

		// Layer 13 is the layer the suit test shows the player taking inside the suit; on that
		// layer the armour button no longer raises the shield.
		Player.layer = 13;
		Tap("gearsPanel3/buttons_Armor2");
		Assert.False(shield.activeSelf);
	}

	[Fact]
	public void SpecialGearDrainsTheBatteryAndGoesOffWhenItIsEmpty()
	{
		Mission("buttons_Gun1");
		PlayerBatteryGuageScript battery = Player.GetComponent<PlayerBatteryGuageScript>();
		Tap("buttonSlideGear");
		Tap("gearsPanel4/buttons_Gear1");
		Assert.True(Kit.Get("/MainPlayer/lightEffect").activeSelf);
		// Ten frames of gear 1 take one unit of charge. A charge of 0.5 then runs out within the
		// next ten frames, which turns both the light and the gear setting off.
		float charge = battery.remainingCharge;
		Engine.Step(10);
		Assert.Equal(charge - 1f, battery.remainingCharge, 2);
		battery.remainingCharge = 0.5f;
		Engine.Step(10);
		Assert.False(Kit.Get("/MainPlayer/lightEffect").activeSelf);
		Assert.False(GameDataScript.gearSetting.isOn);

		// Gear 2 is then set and activated directly, without the panel; over ten frames it adds 10
		// life and takes 4 charge.
		battery.isDischarged = false;
		battery.remainingCharge = 400;
		LifeScript life = Player.GetComponent<LifeScript>();
		life.remainingLife = 300;
		GameDataScript.gearSetting.setState(2);
		Player.GetComponent<SGearSelectionScript>().gearActivate(true);
		Engine.Step(10);
		Assert.Equal(310f, life.remainingLife, 1);
		Assert.Equal(396f, battery.remainingCharge, 1);
	}

	[Fact]
	public void TheEnemyLocatorMarksTheEnemies()
	{
		Mission("buttons_Gun1");
		// The enemy is spawned 20 units to the side after the mission is up, and one frame runs
		// before the locator is switched on.
		AgentNavMeshScript enemy = global::Mission.Soldier("AI_Enemy_1", new Vector3(-20, 0, 0));
		enemy.noLooking = true;
		Engine.Step();
		GameDataScript.gearSetting.setState(3);
		Player.GetComponent<SGearSelectionScript>().gearActivate(true);
		Seconds(2.1f);
		Assert.NotNull(GameObject.Find("positionMark(Clone)"));
	}

	[Fact]
	public void TheSuitTakesThePlayerInAndPutsHimBackOnEjectOrWhenItBreaks()
	{
		KeyControls.isHardwareKeysEnabled = true;
		Mission("buttons_Gun1");
		// The suit stands at (6,0,1). Moving the player to z 1.5, half a unit off, and running two
		// frames brings up the ENTER label.
		Engine.Build(() => global::Mission.MechSuit(new Vector3(6, 0, 1)));
		Engine.Step();
		GameObject player = Player;
		player.transform.position = new Vector3(6, 0, 1.5f);
		Engine.Step(2);
		Assert.Equal("ENTER", Kit.TextOf("/HUDCamera/HUDArmorPlayer/panel/EnterEjectButton/text"));
		Kit.Tap("/HUDCamera/HUDArmorPlayer/panel/EnterEjectButton");
		// Inside the suit, both the object found as MainPlayer and the one GameDataScript names
		// are on layer 13, while the original player object is inactive.
		Assert.Equal(13, GameObject.Find("MainPlayer").layer);
		Assert.False(player.activeSelf);
		Assert.Equal(13, GameDataScript.mainPlayer.layer);
		Assert.Equal("EJECT", Kit.TextOf("/HUDCamera/HUDArmorPlayer/panel/EnterEjectButton/text"));

		Kit.Tap("/HUDCamera/HUDArmorPlayer/panel/EnterEjectButton");
		Assert.Same(player, GameDataScript.mainPlayer);
		Assert.True(player.activeSelf);

		// The player goes far off and comes back before entering a second time; 1000 damage to the
		// suit then puts the original player back within half a second.
		player.transform.position = new Vector3(6, 0, 30);
		Engine.Step(2);
		player.transform.position = new Vector3(6, 0, 1.5f);
		Engine.Step(2);
		Kit.Tap("/HUDCamera/HUDArmorPlayer/panel/EnterEjectButton");
		GameDataScript.mainPlayer.SendMessage("BulletHit", 1000f);
		Seconds(0.5f);
		Assert.Same(player, GameDataScript.mainPlayer);
	}

	[Fact]
	public void HoldingTheBombButtonPlantsABombLettingGoCancels()
	{
		// There is one bomb only. The first hold is let go after a second, the second hold lasts
		// past three seconds and plants it, and the third finds none left.
		GameDataScript.setTotalBombs(1);
		Mission("buttons_Gun1");
		tk2dUIItem button = Kit.Get(Gears + "buttons_Bomb1").GetComponent<tk2dUIItem>();
		button.Press();
		Seconds(1f);
		Assert.Equal("Place_Bomb01", Player.animation.Current);
		button.Release();
		Seconds(3f);
		Assert.Null(GameObject.Find("C3Bomb(Clone)"));

		button.Press();
		Seconds(3.1f);
		Assert.NotNull(GameObject.Find("C3Bomb(Clone)"));
		Assert.Equal(1, MissionMonitor.playerBombPlanted);
		Assert.Equal("0", Kit.TextOf(Gears + "buttons_Bomb1/count"));
		Assert.Equal("Idle01", Player.animation.Current);

		button.Press();
		Seconds(3.1f);
		Assert.Equal(1, MissionMonitor.playerBombPlanted);
	}

	[Fact]
	public void TheRightHandPutsToSleepFromBehindTheLeftHitsForFifty()
	{
		Mission("buttons_Gun2");
		AgentNavMeshScript enemy = global::Mission.Soldier("AI_Enemy_1", new Vector3(0, 0, 2f));
		enemy.noLooking = true;
		Engine.Step();
		// The enemy stands one unit ahead and faces the player, so these blows land from the
		// front.
		enemy.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
		Player.transform.position = new Vector3(0, 0, 1);
		Player.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
		RpgCharachterScript hands = Player.GetComponent<RpgCharachterScript>();
		LifeScript life = enemy.GetComponent<LifeScript>();
		life.armor = 3;

		// Right hand from the front: the gun's melee damage (40 with gun 2); then the left: 50.
		foreach (float damage in new[] { 40f, 50f }) {
			float before = life.remainingLife;
			hands.PerformAttackPress();
			Seconds(0.5f);
			hands.PerformAttackRelease();
			// Armour 3 takes three off each blow: 40 damage costs 37 life, and 50 costs 47.
			Assert.Equal(before - damage + 3, life.remainingLife);
		}

		// An unaware one, from behind, is put to sleep.
		AgentNavMeshScript unaware = global::Mission.Soldier("AI_Enemy_2", new Vector3(5, 0, 2f));
		unaware.noLooking = true;
		Engine.Step();
		// This soldier faces away from the player, who still faces +z, so the press lands from
		// behind; the sleep comes without a release.
		unaware.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
		Player.transform.position = new Vector3(5, 0, 1);
		life = unaware.GetComponent<LifeScript>();
		hands.PerformAttackPress();
		Seconds(0.5f);
		Assert.True(life.isSleeping);
		Assert.Equal(1, MissionMonitor.playerMeleeSleepHits);
	}
}
