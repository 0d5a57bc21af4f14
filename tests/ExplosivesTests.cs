/*
 * Tests bombs, hazards and field objects: timed and shot bombs with damage by distance ring, a
 * mine, a cryo tank, defusal through the HUD and the pad, and pickups and triggers. They also
 * cover crates, gates, blinking lights and the low-pass filter. Field places the player 30 from
 * the bombs at the origin with hardware keys off, and Enemy adds tough, passive soldiers whose
 * exact life loss the assertions read.
 */
using System.Linq;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

public class ExplosivesTests : GameTest
{
	GameObject player;

	/// <summary>The mission HUD and the player, 30 units away from the bombs at the origin.</summary>
	void Field()
	{
		player = PlayerOnField("Chapter1", "Mission_5", new Vector3(0, 0, 30));
		KeyControls.isHardwareKeysEnabled = false;
	}

	static LifeScript Enemy(string name, Vector3 at)
	{
		// Armor 3 and 10000 life are set after one Engine.Step, so the tests can assert exact
		// losses without the soldier dying.
		AgentNavMeshScript soldier = Mission.Soldier(name, at);
		soldier.noLooking = true;
		Engine.Step();
		LifeScript life = soldier.GetComponent<LifeScript>();
		life.armor = 3;
		life.life = life.remainingLife = 10000;
		return life;
	}

	[Fact]
	public void ATimedBombBlinksFasterAndItsBlastHurtsByRing()
	{
		Field();
		C4EBombScript bomb = Mission.Bomb("Bomb1", new Vector3(0.5f, 0, 0.5f));
		bomb.isTimeBomb = true;
		bomb.timeTickSec = 4;
		ObjectLifeScript crate = Mission.Crate("crate", new Vector3(3, 0, 0));
		bomb.doRaycast = true;
		// Measured from the bomb at (0.5,0,0.5), the soldiers stand about 5.5, 11.5, 16.5 and 20.5
		// away. They must lose 1997, 997, 97 and nothing.
		LifeScript near = Enemy("AI_Enemy_near", new Vector3(-5, 0, 0)), ring2 = Enemy("AI_Enemy_ring2", new Vector3(0, 0, -11f)),
			ring3 = Enemy("AI_Enemy_ring3", new Vector3(-16, 0, 0)), far = Enemy("AI_Enemy_far", new Vector3(0, 0, -20));

		// With a 4-second tick, the blink rate must be 2 at 2.1 seconds and 4 at 3.4 seconds. The
		// bomb must be dead by 4.4 seconds, with an explosion of force radius 11 and a sound tag.
		Seconds(2.1f);
		Assert.Equal(2f, bomb.particleSystem.emissionRate);
		Seconds(1.3f);
		Assert.Equal(4f, bomb.particleSystem.emissionRate);
		Seconds(1f);
		Assert.True(bomb.isDead);
		Assert.Equal(11f, GameObject.Find("explosion(Clone)").GetComponent<DetonatorForce>().radius);
		Assert.NotNull(GameObject.Find("soundTagBomb(Clone)"));
		Seconds(0.5f);
		Assert.Equal(10000f - 1997f, near.remainingLife);
		Assert.Equal(10000f - 997f, ring2.remainingLife);
		Assert.Equal(10000f - 97f, ring3.remainingLife);
		Assert.Equal(10000f, far.remainingLife);
		Assert.True(crate.isDead);
	}

	[Fact]
	public void AGasTankIsCountedAMineGoesOffUnderfootAndTheCryoTankFreezes()
	{
		Field();
		C4EBombScript tank = Mission.Bomb("Gaz_tank", new Vector3(0.5f, 0, 0.5f));
		Engine.Step();
		// Two hits in a step blow it up once.
		tank.gameObject.SendMessage("BulletHit", 5f);
		tank.gameObject.SendMessage("BulletHit", 5f);
		Seconds(0.2f);
		Assert.Equal(1, C4EBombScript.gazTankExplosionsCount);

		// The mine is a trigger of range 2 at z=20. Putting the player at z=20.2 must set it off
		// within half a second and hurt or kill him.
		C4EBombScript mine = Mission.Bomb("Mine", new Vector3(0, 0, 20));
		mine.islandMine = true;
		mine.collider.isTrigger = true;
		mine.bombRange = 2;
		Engine.Step();
		float life = player.GetComponent<LifeScript>().remainingLife;
		player.transform.position = new Vector3(0, 0, 20.2f);
		Seconds(0.5f);
		Assert.True(mine.isDead);
		Assert.True(player.GetComponent<LifeScript>().isDead || player.GetComponent<LifeScript>().remainingLife < life);

		GameObject cryo = Kit.Obj("/Cryo_tank").At(40, 0, 0);
		cryo.Add<Collider>().radius = 0.4f;
		cryo.Add<AudioSource>();
		cryo.Add<ParticleSystem>();
		CryoTankScript cryoTank = cryo.Add<CryoTankScript>();
		cryoTank.explosionEffectPrefab = Engine.Prefab("iceBlast");
		cryoTank.soundTagBomb = Engine.Prefab("soundTag").transform;
		// The soldier is 4 from the cryo tank at x=40. Two bullet hits must freeze it, cost
		// exactly 10 life and play Freeze01.
		LifeScript frozen = Enemy("AI_Enemy_frozen", new Vector3(44, 0, 0));
		cryo.SendMessage("BulletHit", 5f);
		cryo.SendMessage("BulletHit", 5f);
		Seconds(0.5f);
		Assert.True(frozen.isFreezehit);
		Assert.Equal(10000f - 10f, frozen.remainingLife);
		Assert.Equal("Freeze01", frozen.animation.Current);
	}

	[Fact]
	public void HoldingDefuseNextToABombStopsItLettingGoStartsOver()
	{
		Field();
		C4EBombScript bomb = Mission.Bomb("Bomb1", new Vector3(0.5f, 0, 0.5f));
		bomb.isTimeBomb = true;
		bomb.isDefusable = true;
		bomb.timeTickSec = 10;
		Engine.Step();
		GameObject dialog = Kit.Get("/HUDCamera/BOMBDEFUSALDialog/BombDefusal");
		Assert.False(dialog.activeSelf);

		// The player moves 0.7 from the bomb. Within 3 steps the dialog must open, showing 00:09
		// of the 10-second timer.
		player.transform.position = new Vector3(0.5f, 0, 1.2f);
		Engine.Step(3);
		Assert.True(dialog.activeSelf);
		Assert.StartsWith("00:09.", Kit.TextOf("/HUDCamera/BOMBDEFUSALDialog/BombDefusal/timer"));

		tk2dUIItem button = Kit.Get("/HUDCamera/BOMBDEFUSALDialog/BombDefusal/Button").GetComponent<tk2dUIItem>();
		// A 2-second hold released too early must not defuse. The drag-off release and 1.5 more
		// seconds must leave the bomb running.
		button.Press();
		Seconds(2f);
		button.Release();
		// Let go with the finger dragged off the button, it stops the same.
		button.Press();
		Engine.Step();
		button.Release(false);
		Assert.False(BombDefusalScript.isDefusing);
		Seconds(1.5f);
		Assert.False(bomb.isStopped);

		// With the pad, Cancel held down does the same.
		KeyControls.isHardwareKeysEnabled = true;
		Engine.Build(() => Mission.HardController());
		InputManager.SetKey(KeyCode.JoystickButton1, true);
		Seconds(3.2f);
		InputManager.SetKey(KeyCode.JoystickButton1, false);
		// Holding the pad button for 3.2 seconds must stop the bomb and show DEFUSED. Eight
		// seconds later, past its 10-second timer, it must still not have exploded.
		Assert.True(bomb.isStopped);
		Assert.Equal("DEFUSED", Kit.TextOf("/HUDCamera/BOMBDEFUSALDialog/BombDefusal/timer"));
		Seconds(8f);
		Assert.False(bomb.isDead);

		// Moving 10 away must close the dialog within two steps.
		player.transform.position = new Vector3(0, 0, 10);
		Engine.Step(2);
		Assert.False(dialog.activeSelf);
	}

	[Fact]
	public void PickupsWaypointsAndSightTriggers()
	{
		Field();
		GameObject document = null;
		CollectibleObject collectible = null;
		SeenTrigger seen = null;
		Engine.Build(() => {
			document = Kit.Obj("/document").At(0, 0, 33);
			document.Add<Collider>().isTrigger = true;
			document.Add<AudioSource>();
			collectible = document.Add<CollectibleObject>();
			collectible.objectText = Kit.Text("/document/label");
			GameObject waypoint = Kit.Obj("/waypoint").At(0, 0, 36);
			waypoint.Add<Collider>().isTrigger = true;
			waypoint.Add<AudioSource>();
			waypoint.Add<ParticleSystem>();
			waypoint.Add<WayPointOScript>().oMark = Kit.Obj("/waypoint/mark");
			GameObject sight = Kit.Obj("/sightTrigger").At(0, 0, 39);
			sight.Add<Collider>().isTrigger = true;
			seen = sight.Add<SeenTrigger>();
		});
		Engine.Step();
		Assert.Equal("DOCUMENT", collectible.objectText.text);

		// The player steps onto each trigger in turn, at z=33, 36 and 39, for half a second each.
		// The document must be gone with its sound playing unless sound is off, the waypoint
		// counted once with its mark hidden, and the sight trigger set.
		foreach (float z in new[] { 33f, 36f, 39f }) {
			player.transform.position = new Vector3(0, 0, z);
			Seconds(0.5f);
		}
		Assert.False(document.activeSelf);
		Assert.True(document.audio.isPlaying || !GameDataScript.isSoundOn);
		Assert.Equal(1, WayPointOScript.totalWaypointReached);
		Assert.False(Kit.Get("/waypoint/mark").activeSelf);
		Assert.True(seen.isTriggered);
	}

	[Fact]
	public void CratesBreakBurnAndFloatGatesOpenForAgentsAndLightsBlink()
	{
		// Gun1 must be in the armor items before Field, so the player has a gun for the crate.
		GameDataScript.setArmorItems(0, new System.Collections.Generic.List<string> { "zero", "buttons_Gun1" });
		Field();
		ObjectLifeScript crate = Mission.Crate("crate", new Vector3(5, 1f, 30));
		crate.life = 3;
		ObjectBurnScript burn = crate.gameObject.AddComponent<ObjectBurnScript>();
		burn.burningEffectPrefab = Engine.Prefab("fire");
		ObjectLifeScript barrel = Mission.Crate("barrel", new Vector3(-5, 0, 30));
		Engine.Step();
		player.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		GameDataScript.gun1bulletSetting.remainingBullets = 5;
		// Facing +x toward the crate at x=5, three press-and-release shots must break a crate of
		// life 3. A break hit then starts its fire, and 1.5 seconds later the object is destroyed,
		// which Unity's == null reports.
		for (int i = 0; i < 3; i++) {
			player.GetComponent<RpgCharachterScript>().PerformGunFirePress();
			player.GetComponent<RpgCharachterScript>().PerformGunFireRelease();
		}
		Assert.True(crate.isDead);
		crate.SendMessage("ObjectBreakHit", 100f);
		Assert.NotNull(GameObject.Find("fire(Clone)"));
		Seconds(1.5f);
		Assert.True(crate == null);

		float height = barrel.transform.position.y;
		// An EMP hit must lift the barrel above its starting height within 2 seconds.
		barrel.SendMessage("EMPHit", 10f);
		Seconds(2f);
		Assert.True(barrel.transform.position.y > height);

		GameObject gate = Kit.Obj("/gate").At(0, 0, 50);
		gate.Add<Animation>();
		gate.Add<AudioSource>();
		GameObject gateArea = Kit.Obj("/gateArea").At(0, 0, 50);
		gateArea.Add<Collider>().isTrigger = true;
		gateArea.GetComponent<Collider>().radius = 2;
		gateArea.Add<GateTriggerScript>().gateObject = gate;
		GameObject light = Kit.Obj("/light").At(0, 0, 60);
		OnOffObjectState blink = Kit.Obj("/lightSwitch").Add<OnOffObjectState>();
		blink.controlObject = light;
		blink.OffTimeSec = 0.5f;
		blink.OnTimeSec = 1f;
		Engine.Build(() => { });
		LifeScript guard = Enemy("AI_Enemy_guard", new Vector3(0, 0, 47));
		// The guard inside the gate area's radius of 2 must raise the gate. Moving it to z=40 must
		// lower it again.
		guard.transform.position = new Vector3(0, 0, 49.5f);
		Engine.Step(2);
		Assert.Equal("AnimGateUp", gate.animation.Current);
		guard.transform.position = new Vector3(0, 0, 40);
		Engine.Step(2);
		Assert.Equal("AnimGateDown", gate.animation.Current);

		// With 0.5 seconds off and 1 second on, the light must be off at 0.3 seconds, on at 0.8
		// and off again at 1.8.
		Seconds(0.3f);
		Assert.False(light.activeSelf);
		Seconds(0.5f);
		Assert.True(light.activeSelf);
		Seconds(1f);
		Assert.False(light.activeSelf);
	}

	[Fact]
	public void TheLowPassFilterSmoothsTowardTheInput()
	{
		LowPassFilter filter = new LowPassFilter();
		filter.lowPassFilterInit(60f, 5f);
		// alpha is (1/60)/(1/60+1/5), about 0.0769. A constant input of 10 must give about 0.769
		// on the first call, and on the second call that value plus 10·alpha·(1-alpha), about
		// 1.479, each to 4 decimals.
		float alpha = (1f / 60f) / (1f / 60f + 1f / 5f);
		Assert.Equal(10f * alpha, filter.getLowPassFilterValue(10f), 4);
		Assert.Equal(10f * alpha + 10f * alpha * (1 - alpha), filter.getLowPassFilterValue(10f), 4);
	}
}
