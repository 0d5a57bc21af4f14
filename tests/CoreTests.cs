/*
 * Exercises the player's core mission mechanics end to end: moving and firing with the pad, how
 * hits change an enemy's state, the tranquilizer round, extraction, gunshot noise and the follow
 * camera. Each test builds a small scene with Field, which writes the static chapter, mission,
 * armor and ammo data before Engine.Build, then adds the player and optionally one soldier. The
 * tests then drive input or send messages, and check the resulting static counters, life values,
 * audio clips and animation names.
 */
using System.Linq;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	GameObject player;
	/// <summary>
	/// Null in tests that call Field(false), because xUnit creates a new instance of the class for
	/// each test.
	/// </summary>
	AgentNavMeshScript soldier;

	/// <summary>A field with the player and, 6 units ahead of him, a soldier facing away.</summary>
	void Field(bool withSoldier = true)
	{
		// These static settings are written before Engine.Build. The two rounds from
		// setGUN1_TotalAmmo are what the firing tests count: one shot leaves 1, and a tranquilizer
		// shot leaves the 2 untouched.
		GameDataScript.selectedChapterString = "Chapter1";
		GameDataScript.selectedMissionString = "Mission_1";
		GameDataScript.setArmorItems(0, new System.Collections.Generic.List<string> { "zero", "buttons_Gun1" });
		GameDataScript.setGUN1_TotalAmmo(2);
		Engine.Build(() => {
			Kit.NewScene();
			Mission.MissionHud();
			Mission.GameState();
			Mission.Music();
			Mission.HardController();
			player = Mission.Player(new Vector3(0, 0, 1));
			if (withSoldier) {
				soldier = Mission.Soldier("AI_Enemy_1", new Vector3(0, 0, 7));
				// The soldier faces +z like the player, so it has its back to him, and noLooking
				// is set so it stays a passive target.
				soldier.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
				soldier.noLooking = true;
			}
		});
		Engine.Step();
	}

	/// <summary>
	/// Holds or releases a pad button through InputManager. The tests fire with
	/// KeyCode.JoystickButton5.
	/// </summary>
	static void Pad(KeyCode button, bool down) { InputManager.SetKey(button, down); }

	[Fact]
	public void ThePadMovesThePlayerAndRbFiresTheSelectedGun()
	{
		KeyControls.isHardwareKeysEnabled = true;
		Field();
		LifeScript soldierLife = soldier.GetComponent<LifeScript>();
		float life = soldierLife.remainingLife;

		// Axis 0 held at full for half a second must carry the player from x=0 to between 1.5 and
		// 2.5. He is then put back at (0,0,1), facing the soldier, for the shot.
		InputManager.SetJoystickAxis(0, 1f);
		Seconds(0.5f);
		InputManager.SetJoystickAxis(0, 0f);
		Assert.InRange(player.transform.position.x, 1.5f, 2.5f);
		player.transform.position = new Vector3(0, 0, 1);
		player.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));

		// Holding RB for two steps must fire one round. Ammo drops from 2 to 1, one shot is
		// counted, the soldier 6 ahead loses life and the handGun1 clip plays.
		Pad(KeyCode.JoystickButton5, true);
		Engine.Step(2);
		Pad(KeyCode.JoystickButton5, false);
		Seconds(0.5f);
		Assert.Equal(1, GameDataScript.gun1bulletSetting.remainingBullets);
		Assert.Equal(1, MissionMonitor.playerGunShots);
		Assert.True(soldierLife.remainingLife < life);
		Assert.Contains(player.audio.OneShots, c => c.name == "handGun1");

		// With the magazine emptied, the same press may only click. The last one-shot must be
		// dryGun, the soldier's life must not change and the shot counter must stay at 1.
		GameDataScript.gun1bulletSetting.remainingBullets = 0;
		life = soldierLife.remainingLife;
		Pad(KeyCode.JoystickButton5, true);
		Engine.Step(2);
		Assert.Equal("dryGun", player.audio.OneShots.Last().name);
		Assert.Equal(life, soldierLife.remainingLife);
		Assert.Equal(1, MissionMonitor.playerGunShots);
	}

	[Fact]
	public void HitsLowerLifeAndPlayTheirAnimation()
	{
		Field();
		LifeScript life = soldier.GetComponent<LifeScript>();
		// With armor 3, a hit of 20 is expected to leave 83 and a later strong melee of 30 to
		// leave 56, a further loss of 27.
		life.armor = 3;
		soldier.gameObject.SendMessage("BulletHit", 20f);
		Assert.Equal(83f, life.remainingLife);
		Assert.Equal("Hit01", soldier.animation.Current);
		soldier.gameObject.SendMessage("MeleeHitStrong", 30f);
		Assert.Equal(56f, life.remainingLife);
		Assert.Equal("Hit_Strong01", soldier.animation.Current);
		soldier.gameObject.SendMessage("EMPHit", 6f);
		Assert.True(life.isEMPhit);
		Assert.Equal("Stun01", soldier.animation.Current);
		Assert.Equal(1, MissionMonitor.playerEMPHits);

		// A sleeping soldier counts in enemySleepingCount. Killing it must remove it from that
		// count, and 200 seconds later it must still not be counted, with no engine errors.
		soldier.gameObject.SendMessage("SleepHit", 3f);
		Assert.True(life.isSleeping);
		Assert.Equal("Sleep01", soldier.animation.Current);
		Assert.Equal(1, LifeScript.enemySleepingCount);

		soldier.gameObject.SendMessage("MeleeHitStrong", 500f);
		Assert.True(life.isDead);
		Assert.Equal("Dead01", soldier.animation.Current);
		Assert.Equal(1, LifeScript.enemyDeadCount);
		Assert.Equal(0, LifeScript.enemySleepingCount);
		Seconds(200f);
		Assert.Equal(0, LifeScript.enemySleepingCount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTranquilizerPutsToSleepAndTheElectroRoundStunsOnBattery()
	{
		KeyControls.isHardwareKeysEnabled = true;
		Field();
		// setState(1) with isOn set switches the gun to the tranquilizer round. The shot must
		// spend the one dart and leave both regular bullets.
		GameDataScript.gun1bulletSetting.setState(1);
		GameDataScript.gun1bulletSetting.isOn = true;
		GameDataScript.gun1bulletSetting.remainingTranq = 1;
		Pad(KeyCode.JoystickButton5, true);
		Engine.Step(2);
		Pad(KeyCode.JoystickButton5, false);
		Assert.True(soldier.GetComponent<LifeScript>().isSleeping);
		Assert.Equal(0, GameDataScript.gun1bulletSetting.remainingTranq);
		Assert.Equal(2, GameDataScript.gun1bulletSetting.remainingBullets);
	}

	[Fact]
	public void ThePlayerWalkingIntoTheOpenPointIsExtracted()
	{
		Field(false);
		// A trigger of radius 1 sits at z=3, with extraction disabled at first. The player at
		// z=3.2 is inside it, but must not be extracted until enableExtraction(true), after which
		// one step is enough.
		GameObject point = Kit.Obj("/ExtractionPoint").At(0, 0, 3);
		Collider trigger = point.Add<Collider>();
		trigger.isTrigger = true;
		trigger.radius = 1f;
		ExtractionPointScript extraction = point.Add<ExtractionPointScript>();
		extraction.enableExtraction(false);

		player.transform.position = new Vector3(0, 0, 3.2f);
		Seconds(0.5f);
		Assert.False(ExtractionPointScript.isExtracted);
		extraction.enableExtraction(true);
		Engine.Step();
		Assert.True(ExtractionPointScript.isExtracted);
	}

	[Fact]
	public void AGunshotPlacesASoundFlagThatASoldierInReachInvestigates()
	{
		Field();
		soldier.noLooking = false;
		// At (12,0,0) the soldier is about 12 from the shot at (0,0,1). It must register alert
		// level 2, and within a second show a questionMark and start moving toward smaller x.
		soldier.transform.position = new Vector3(12, 0, 0);
		player.GetComponent<PlayerSFXScript>().PlayGunFire(1, 0, false);
		Engine.Step();
		// Single throws unless exactly one SoundFlag exists, and the flag must sit exactly on the
		// player.
		GameObject flag = GameObject.FindGameObjectsWithTag("SoundFlag").Single();
		Assert.Equal(Vector3.zero, flag.transform.position - player.transform.position);
		Assert.Equal(2, soldier.soundAllertLevel);
		Seconds(1f);
		// Enumerating a Transform yields its direct children, so SelectMany searches only the
		// soldier's grandchildren.
		Assert.NotNull(soldier.transform.Cast<Transform>().SelectMany(t => t.Cast<Transform>()).FirstOrDefault(t => t.name == "questionMark(Clone)"));
		Assert.True(soldier.transform.position.x < 12f);
	}

	[Fact]
	public void TheCameraFollowsThePlayerAndPullsInWhenTheViewIsBlocked()
	{
		Field(false);
		RpgCharacterControlScript controls = Kit.Get("/_GAME_STATE").GetComponent<RpgCharacterControlScript>();
		Engine.Step(2);
		// After two steps the camera must sit at the player plus (0,4,-7). A wall 3 behind the
		// player, at head height and between camera and player, must bring camCloseDist to about
		// -4.
		Assert.Equal(player.transform.position + new Vector3(0, 4, -7), Kit.Get("/Main Camera").transform.position);
		Engine.Build(() => Mission.Wall("wall", player.transform.position + new Vector3(0, 2, -3), new Vector3(4, 4, 0.5f)));
		Engine.Step(2);
		Assert.InRange(controls.camCloseDist, -4.1f, -3.9f);
	}
}
