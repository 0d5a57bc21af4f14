/*
 * Drives the loadout screen for Mission 1 through OpenLoadout. It fills and empties slots, buys
 * upgrades, ammo and refills with tech points, slides panes, turns the model, and covers the store
 * and the free-point offers. Outcomes are read from the HUD's text and colours and from
 * GameDataScript, and a refused action is recognised by the "error" sound its button last played.
 * A fresh start holds 3,000 points, as the sums below show.
 */
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;

public class LoadoutTests : GameTest
{
	const string Hud = "/Main Camera/HUDCamera";

	/// <summary>
	/// Returns the names the button's sound item has played, in order, so a test can check the last
	/// one.
	/// </summary>
	static string[] Sounds(string path) { return Kit.Get(path).GetComponent<tk2dUISoundItem>().Played.ToArray(); }

	[Fact]
	public void AnUnlockedItemGoesIntoTheFirstEmptySlotAndATapOnTheSlotTakesItOut()
	{
		GameDataScript.setUnlockedGun1Addons(1);
		OpenLoadout();
		Assert.Equal(5, GameDataScript.selectedAvailableSlot);
		string gun1 = Hud + "/WeaponsSelection/guns/buttons_Gun1";

		// Tapping a slot slides the weapon pane in to x -3.1; gun 2 has no unlocked addon, so its
		// button refuses the tap.
		Kit.Tap(Hud + "/gearsPanel/Slots/Slot0");
		Seconds(1.2f);
		Assert.Equal(-3.1f, Kit.Get(Hud + "/WeaponsSelection").transform.localPosition.x, 3);
		Assert.False(Kit.Get(Hud + "/WeaponsSelection/guns/buttons_Gun2").GetComponent<tk2dUIItem>().Tap());

		Kit.Tap(gun1);
		Engine.Step();
		// The stored list ends every one of its sixteen entries with a dash: the placeholder, the
		// gun in slot 1 and fourteen empties.
		Assert.Equal("zero-buttons_Gun1-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-",
			GameDataScript.getArmorItems(0));
		Assert.Equal("buttons_Gun1(Clone)", Kit.Get(Hud + "/gearsPanel/Slots/Slot1").transform.Cast<Transform>().First().name);
		// A placed item's button takes no further taps until the item is taken out of its slot.
		Assert.False(Kit.Get(gun1).GetComponent<tk2dUIItem>().Tap());
		// The copy in the slot takes no tap of its own: it fills no other slot.
		Assert.False(Kit.Get(Hud + "/gearsPanel/Slots/Slot1/buttons_Gun1(Clone)").GetComponent<tk2dUIItem>().Tap());

		Kit.Tap(Hud + "/gearsPanel/Slots/Slot1");
		Engine.Step();
		// Emptying the slot restores the default list, in the same dash-ended form.
		Assert.Equal(GameDataScript.defaultArmorItems + "-", GameDataScript.getArmorItems(0));
		Assert.Equal(0, Kit.Get(Hud + "/gearsPanel/Slots/Slot1").transform.childCount);
		Assert.True(Kit.Get(gun1).GetComponent<tk2dUIItem>().Tap());
		// No error may be logged along the way; only first lines are compared, so a failure lists
		// each error briefly.
		Assert.Equal(new string[0], Engine.Errors.Select(e => e.Split('\n')[0]));
	}

	[Fact]
	public void AnUpgradeOpensItsDialogAndOkBuysItWhenThePointsAreThere()
	{
		OpenLoadout();
		string upgrades = Hud + "/WeaponsUpgrades/";
		// Gun 2's upgrade stays shut until gun 1's first bullet has been bought.
		Assert.False(Kit.Get(upgrades + "buttons_Gun2").GetComponent<tk2dUIItem>().Tap());

		Kit.Tap(upgrades + "buttons_Gun1");
		Assert.Equal("MK22", Kit.TextOf(Hud + "/UpgradeDialog/title"));
		Assert.StartsWith("     Nicknamed", Kit.TextOf(Hud + "/UpgradeDialog/description"));
		Assert.Equal("TP Cost: 1,000", Kit.TextOf(Hud + "/UpgradeDialog/cost"));
		Kit.Tap(Hud + "/UpgradeDialog/OKButton");
		Engine.Step();
		// Paying the 1,000 shown as cost leaves 2,000 of 3,000, and buying the gun grants 10
		// rounds.
		Assert.Equal(2000, GameDataScript.getRemainingTechPoints());
		Assert.True(GameDataScript.getUnlockedGun1Addons(1));
		Assert.Equal(10, GameDataScript.getGUN1_TotalAmmo());
		Assert.Equal("TP: 2,000", Kit.TextOf(Hud + "/TechPointsText"));

		Kit.Tap(upgrades + "buttons_Gun1_Bullet1");
		Kit.Tap(Hud + "/UpgradeDialog/OKButton");
		Engine.Step();
		// The first bullet costs 1,500, which leaves 500, and grants four rounds of Tranq ammo.
		Assert.Equal(500, GameDataScript.getRemainingTechPoints());
		Assert.Equal(4, GameDataScript.getGUN1_Tranq_TotalAmmo());
		Assert.True(Kit.Get(upgrades + "buttons_Gun2").GetComponent<tk2dUIItem>().Tap());

		Kit.Tap(upgrades + "buttons_Gun1_Bullet2");
		// Bullet 2 costs more than the 500 left, so the dialog's points turn red and OK only plays
		// the error sound, changing nothing.
		Assert.Equal(Color.red, Kit.Get(Hud + "/UpgradeDialog/TechPointsTextDialog").GetComponent<tk2dTextMesh>().color);
		Kit.Tap(Hud + "/UpgradeDialog/OKButton");
		Assert.Equal("error", Sounds(Hud + "/UpgradeDialog/OKButton").Last());
		Assert.Equal(500, GameDataScript.getRemainingTechPoints());
		Assert.False(GameDataScript.getUnlockedGun1Addons(3));

		Kit.Tap(upgrades + "buttons_Gun1");
		// An owned item shows (Owned), and its OK button takes no tap.
		Assert.Equal("(Owned)", Kit.TextOf(Hud + "/UpgradeDialog/cost"));
		Assert.False(Kit.Get(Hud + "/UpgradeDialog/OKButton").GetComponent<tk2dUIItem>().Tap());
	}

	[Fact]
	public void EachTapBuysOneRoundUpToTheMaxAndHoldingBuysRepeatedly()
	{
		GameDataScript.setUnlockedGun1Addons(1);
		OpenLoadout();
		string buy = Hud + "/AmmoSelection/GetGun1AmmoButton";
		tk2dUIItem button = Kit.Get(buy).GetComponent<tk2dUIItem>();

		Kit.Tap(buy);
		Assert.Equal(1, GameDataScript.getGUN1_TotalAmmo());
		// One round costs 50 points, so 3,000 becomes 2,950.
		Assert.Equal(2950, GameDataScript.getRemainingTechPoints());
		Assert.Equal("1", Kit.TextOf(buy + "/remaining"));

		button.Press();
		// Holding for 20 + 3 × 8 frames buys three more rounds, four in all.
		Engine.Step(20 + 8 * 3);
		button.Release(false);
		Assert.Equal(4, GameDataScript.getGUN1_TotalAmmo());

		// 54 rounds is the top: a tap there adds nothing and plays the error sound.
		GameDataScript.setGUN1_TotalAmmo(54);
		Kit.Tap(buy);
		Assert.Equal(54, GameDataScript.getGUN1_TotalAmmo());
		Assert.Equal("error", Sounds(buy).Last());
	}

	[Fact]
	public void WithTooFewPointsNoRoundIsAdded()
	{
		GameDataScript.setUnlockedGun1Addons(1);
		// 30 points is below the 50 a round costs, so nothing is bought and the price turns red.
		PlayerPrefs.SetInt("TotalTechPoints", 30);
		OpenLoadout();
		Kit.Tap(Hud + "/AmmoSelection/GetGun1AmmoButton");
		Assert.Equal(0, GameDataScript.getGUN1_TotalAmmo());
		Assert.Equal(30, GameDataScript.getRemainingTechPoints());
		Assert.Equal(Color.red, Kit.Get(Hud + "/AmmoSelection/GetGun1AmmoButton/tp").GetComponent<tk2dTextMesh>().color);
		Assert.False(Kit.Get(Hud + "/AmmoSelection/GetGun2AmmoButton").GetComponent<tk2dUIItem>().Tap());
	}

	[Fact]
	public void RefillsCostAThousandPoints()
	{
		GameDataScript.setRemainingBattery(100);
		OpenLoadout();
		// Charging takes the battery from 100 to 500 for 1,000 points; a second tap, with 2,000
		// points still left, only plays the error sound.
		Kit.Tap(Hud + "/LifeBattDialog/chargeButton");
		Assert.Equal(500, GameDataScript.getRemainingBattery());
		Assert.Equal(2000, GameDataScript.getRemainingTechPoints());
		Kit.Tap(Hud + "/LifeBattDialog/chargeButton");
		Assert.Equal("error", Sounds(Hud + "/LifeBattDialog/chargeButton").Last());

		GameDataScript.setRemainingLife(100);
		// 999 points is one short of the heal's 1,000, so life stays at 100.
		PlayerPrefs.SetInt("TotalTechPoints", 999);
		Kit.Tap(Hud + "/LifeBattDialog/healButton");
		Assert.Equal(100, GameDataScript.getRemainingLife());
		Assert.Equal("error", Sounds(Hud + "/LifeBattDialog/healButton").Last());
	}

	[Fact]
	public void PanesSlideInAndOutAndADragTurnsTheModel()
	{
		OpenLoadout();
		// Wherever the camera that holds the HUD stands.
		Kit.Get("/Main Camera").transform.localPosition = new Vector3(-2f, 3.3f, -16.89f);
		// Each button below toggles its pane between a shown and a hidden local position, and each
		// move ends within 1.1 s.
		Kit.Tap(Hud + "/gearsPanel/Slots/Slot2");
		Seconds(1.1f);
		Assert.Equal(new Vector3(-3.1f, 0, 0), Kit.Get(Hud + "/WeaponsSelection").transform.localPosition);
		Kit.Tap(Hud + "/WeaponsSelection/closeButton");
		Seconds(1.1f);
		Assert.Equal(new Vector3(-7.6f, 0, 0), Kit.Get(Hud + "/WeaponsSelection").transform.localPosition);
		foreach (var (button, pane, shown, hidden) in new[] {
			("/AmmoButton", "/AmmoSelection", new Vector3(-3.1f, 0, 0), new Vector3(-7.6f, 0, 0)),
			("/UpgradesButton", "/WeaponsUpgrades", new Vector3(0, 0, 0), new Vector3(0, -6f, 0)),
			("/LifeBattButton", "/LifeBattDialog", new Vector3(3f, 0, 0), new Vector3(9f, 0, 0)) }) {
			Kit.Tap(Hud + button);
			Seconds(1.1f);
			Assert.Equal(shown, Kit.Get(Hud + pane).transform.localPosition);
			Kit.Tap(Hud + button);
			Seconds(1.1f);
			Assert.Equal(hidden, Kit.Get(Hud + pane).transform.localPosition);
		}

		// A press with a half-unit drag in x, held for one frame, turns the model to a yaw of
		// 150°, compared to two decimals.
		TouchZone zone = Kit.Get(Hud + "/RotateZone").GetComponent<TouchController>().GetZone(0);
		zone.Pressed = true;
		zone.DragDelta = new Vector2(0.5f, 0);
		Engine.Step();
		zone.Pressed = false;
		Engine.Step();
		Assert.Equal(150f, GameObject.Find("MainPlayer").transform.localRotation.eulerAngles.y, 2);
	}

	[Fact]
	public void TheStoreOpensAndAPurchaseCreditsOnlyWhenPaid()
	{
		OpenLoadout();
		Kit.Tap(Hud + "/MoreTPButton");
		Seconds(0.5f);
		Assert.Equal(0f, Kit.Get(Hud + "/MoreTechPoints").transform.localPosition.x);
		Assert.Equal("Buy", Kit.TextOf(Hud + "/MoreTechPoints/ItemOffer_1/price"));

		Kit.Tap(Hud + "/MoreTechPoints/ItemOffer_1");
		// Without an approved payment the offer credits nothing.
		Assert.Equal(3000, GameDataScript.getRemainingTechPoints());

		// With the next purchase approved, offer 2 adds 105,000 points, and the Restart afterwards
		// shows the sum was saved.
		BillingService.ApproveNextPurchaseForTest();
		Kit.Tap(Hud + "/MoreTechPoints/ItemOffer_2");
		Assert.Equal(108000, GameDataScript.getRemainingTechPoints());
		Assert.Equal("TP: 108,000", Kit.TextOf(Hud + "/TechPointsText"));
		Restart();
		Assert.Equal(108000, GameDataScript.getRemainingTechPoints());
	}

	[Fact]
	public void FreePointsComeOnceADayAndTheOffersOnce()
	{
		OpenLoadout();
		string offers = Hud + "/MoreTechPoints/";
		// Free offer 1 pays 500 once, and afterwards shows Waiting....
		Assert.Equal("+500 TechPoints", Kit.TextOf(offers + "freeOffer_1/price"));
		Kit.Tap(offers + "freeOffer_1");
		Assert.Equal(3500, GameDataScript.getRemainingTechPoints());
		Kit.Tap(offers + "freeOffer_1");
		Assert.Equal(3500, GameDataScript.getRemainingTechPoints());
		Assert.Equal("Waiting...", Kit.TextOf(offers + "freeOffer_1/price"));

		// Offers 2 to 4 pay only on their last required tap, then show Offer Taken and pay no
		// more; along the way a store page is opened.
		foreach (var (offer, taps, pay) in new[] { ("freeOffer_2", 3, 2000), ("freeOffer_3", 2, 9000), ("freeOffer_4", 3, 9000) }) {
			int before = GameDataScript.getRemainingTechPoints();
			for (int i = 1; i < taps; i++) Kit.Tap(offers + offer);
			Assert.Equal(before, GameDataScript.getRemainingTechPoints());
			Kit.Tap(offers + offer);
			Assert.Equal(before + pay, GameDataScript.getRemainingTechPoints());
			Assert.Equal("Offer Taken", Kit.TextOf(offers + offer + "/price"));
			Kit.Tap(offers + offer);
			Assert.Equal(before + pay, GameDataScript.getRemainingTechPoints());
		}
		Assert.Contains("market://details?id=com.eldalin.EnemyGates", Application.OpenedUrls);

		// After quitting, each offer keeps its state, and the total stays at 3,000 + 500 + 2,000 +
		// 9,000 + 9,000 = 23,500.
		QuitAndRestart();
		OpenLoadout();
		Assert.Equal("Waiting...", Kit.TextOf(offers + "freeOffer_1/price"));
		foreach (string offer in new[] { "freeOffer_2", "freeOffer_3", "freeOffer_4" })
			Assert.Equal("Offer Taken", Kit.TextOf(offers + offer + "/price"));
		Assert.Equal(23500, GameDataScript.getRemainingTechPoints());
	}
}
