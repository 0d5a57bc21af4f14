/*
 * Checks enemy AI behavior on a mission field: patrols, sight and hearing, chases, melee,
 * vehicles, trains and a helicopter. EnemyTests uses a Chapter1 field and runs its theories over
 * the Kinds table. Each row pairs a script type with the object name its scripts look for, and the
 * shared Enemy helper builds it by reflection. MachineEnemyTests uses a Chapter2 field and reuses
 * EnemyTests.Enemy for its vehicle theories. It also assembles planes, trucks and trains by hand
 * on WhiteCat paths, because those need a route, drivers and parts wired together.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	GameObject player;

	/// <summary>The mission HUD and the player; the enemies are added by each test.</summary>
	void Field(Vector3 playerAt) { player = PlayerOnField("Chapter1", "Mission_5", playerAt); }

	/// <summary>
	/// Builds one creature of type T with Mission.Beast inside Engine.Build and turns it to face
	/// the given direction. Unlike Enemy, it leaves the patrol and running fields at their
	/// defaults.
	/// </summary>
	T Spawn<T>(string name, Vector3 at, Vector3 facing) where T : MonoBehaviour
	{
		T ai = null;
		Engine.Build(() => {
			ai = Mission.Beast<T>(name, at);
			ai.transform.rotation = Quaternion.LookRotation(facing);
		});
		return ai;
	}

	/// <summary>
	/// Spawned marks carry Unity's "(Clone)" suffix, so the name is matched with that suffix added,
	/// anywhere among the children.
	/// </summary>
	static bool HasMark(Component ai, string mark)
	{
		return ai.GetComponentsInChildren<Transform>().Any(t => t.name == mark + "(Clone)");
	}

	float PlayerLife { get { return player.GetComponent<LifeScript>().remainingLife; } }

	/// <summary>Every kind of enemy that patrols, chases and attacks, by the name its scripts look for.</summary>
	public static readonly TheoryData<Type, string> Kinds = new TheoryData<Type, string> {
		{ typeof(AgentNavMeshScript), "AI_Enemy_1" }, { typeof(BigCatAgentScript), "AI_BigCat_1" }, { typeof(FatJoeZombieScript), "AI_FatJoe" },
		{ typeof(TZombieAgentScript), "AI_Zombie_1" }, { typeof(WatchDogAgentScript), "AI_WatchDog_1" },
		{ typeof(TankAgentScript), "AI_Panzer_1" }, { typeof(TruckSystemScript), "AI_Truck_1" },
	};

	/// <summary>Those that fight up close: all but the vehicles.</summary>
	public static System.Collections.Generic.IEnumerable<object[]> Biters { get { return Kinds.Take(5); } }

	/// <summary>An enemy of the kind given, at the point facing +z, free to patrol, its engine running.</summary>
	internal static MonoBehaviour Enemy(Type kind, string name, Vector3 at)
	{
		MonoBehaviour ai = null;
		Engine.Build(() => {
			// Soldiers have their own builder. Every other kind goes through the generic
			// Mission.Beast, which is closed over the runtime Type with MakeGenericMethod and
			// invoked by reflection with name, position and "Body".
			ai = kind == typeof(AgentNavMeshScript) ? Mission.Soldier(name, at)
				: (MonoBehaviour)typeof(Mission).GetMethod("Beast").MakeGenericMethod(kind).Invoke(null, new object[] { name, at, "Body" });
			ai.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
			// GetField returns null when a type has no such public field. isOnOnePosition is
			// therefore required of every kind, while the ?. lets kinds without isRunning skip
			// that setting.
			kind.GetField("isOnOnePosition").SetValue(ai, false);
			kind.GetField("isRunning")?.SetValue(ai, true);
		});
		return ai;
	}

	void Tough()
	{
		// Armor 3 and 100000 life keep the player alive through long chases and melee, so the
		// tests can measure movement and damage rather than death.
		LifeScript life = player.GetComponent<LifeScript>();
		life.armor = 3;
		life.life = life.remainingLife = 100000;
	}

	[Theory, MemberData(nameof(Kinds))]
	public void WithNoOneAliveAndNoOtherPatrolPointAnEnemyStaysAndAHitStirsNoError(Type kind, string name)
	{
		Field(new Vector3(0, 0, 3));
		// With the player marked dead and no patrol point besides the spawn, the enemy must stay
		// within 1 of the origin. Broadcasting a BulletHit must not log any error.
		player.GetComponent<LifeScript>().isDead = true;
		MonoBehaviour ai = Enemy(kind, name, Vector3.zero);
		kind.GetField("patrolWait").SetValue(ai, 1);
		Seconds(3f);
		ai.BroadcastMessage("BulletHit", 1f);
		Seconds(1f);
		Assert.Empty(Engine.Errors);
		Assert.True(Vector3.Distance(ai.transform.position, Vector3.zero) < 1f);
	}

	[Theory, MemberData(nameof(Kinds))]
	public void AnEnemyThatLosesSightOfItsTargetGivesUpTheChase(Type kind, string name)
	{
		// The player starts 5 ahead so the chase begins. After 1.5 seconds he is moved to z=60.
		// The enemy's z is recorded then, and over the next 3 seconds it may advance by at most
		// 0.5.
		Field(new Vector3(0, 0, 5));
		Tough();
		MonoBehaviour ai = Enemy(kind, name, Vector3.zero);
		Seconds(1.5f);
		player.transform.position = new Vector3(0, 0, 60);
		float z = ai.transform.position.z;
		Seconds(3f);
		Assert.True(ai.transform.position.z <= z + 0.5f);
	}

	[Theory, MemberData(nameof(Biters))]
	public void AMeleeHitPushesItsTargetAwayFromTheAttacker(Type kind, string name)
	{
		// The player starts 0.6 ahead of the attacker on z. The loop runs up to 500 steps and
		// stops at the first change in life. Over the next 0.2 seconds the player must stay within
		// 0.5 of x=50 while his z grows, away from the attacker.
		Field(new Vector3(50, 0, 50.6f));
		Tough();
		Enemy(kind, name, new Vector3(50, 0, 50));
		float before = PlayerLife;
		for (int i = 0; i < 500 && PlayerLife == before; i++) Engine.Step();
		Assert.True(PlayerLife < before);
		Vector3 hitAt = player.transform.position;
		Seconds(0.2f);
		Assert.InRange(player.transform.position.x, 49.5f, 50.5f);
		Assert.True(player.transform.position.z > hitAt.z);
	}

	[Theory]
	[InlineData(typeof(FatJoeZombieScript), "AI_FatJoe")]
	[InlineData(typeof(WatchDogAgentScript), "AI_WatchDog_1")]
	public void AnEnemyInvestigatesANoiseAndGoesBack(Type kind, string name)
	{
		Field(new Vector3(60, 0, 60));
		MonoBehaviour ai = Enemy(kind, name, Vector3.zero);
		// The noise is an object tagged SoundFlag 6 ahead of the enemy, and SoundSenseMsg 2 sends
		// the enemy toward it. With the player far off at (60,0,60), 30 seconds later it must be
		// back within 1.5 of its start.
		Engine.Build(() => Kit.Obj("/noise").Tag("SoundFlag").At(0, 0, 6));
		ai.SendMessage("SoundSenseMsg", 2);
		Seconds(30f);
		Assert.True(Vector3.Distance(ai.transform.position, Vector3.zero) < 1.5f);
	}

	[Fact]
	public void ASoldierPatrolsSeesThePlayerInTheOpenChasesAndShoots()
	{
		Field(new Vector3(30, 0, 30));
		AgentNavMeshScript soldier = null;
		Engine.Build(() => {
			// The soldier starts at z=1 with a second patrol point at z=10. After 13 seconds it
			// must be between 8 and 10, and after 13 more back below 3.
			soldier = Mission.Soldier("AI_Enemy_1", new Vector3(0, 0, 1));
			soldier.isOnOnePosition = false;
			soldier.patrolPoint2 = Mission.PatrolPoint("B", new Vector3(0, 0, 10));
		});
		Seconds(13f);
		Assert.InRange(soldier.transform.position.z, 8f, 10f);
		Seconds(13f);
		Assert.True(soldier.transform.position.z < 3f);

		// The player is placed 6 along the soldier's facing, in the open. Within 3 seconds he must
		// be seen exactly once, be marked, lose life and be under pursuit.
		player.transform.position = soldier.transform.position + soldier.transform.forward * 6f;
		float life = PlayerLife;
		Seconds(3f);
		Assert.Equal(1, AgentNavMeshScript.playerSeenCount);
		Assert.Equal(1, MissionMonitor.playerTotalSeenCount);
		Assert.True(HasMark(soldier, "allertMark") || soldier.GetComponent<AI_StateMarksScript>() != null);
		Assert.True(PlayerLife < life);
		Assert.True(LifeScript.isPlayerOnPursuit);
	}

	[Fact]
	public void ASoldierDoesNotSeeThroughAWallNorAsleep()
	{
		Field(new Vector3(0, 0, 7));
		AgentNavMeshScript soldier = null, sleeper = null;
		Engine.Build(() => {
			// The soldier at z=1 faces the player at z=7 through a wall at z=4 that is 3 tall and
			// 4 wide. The second soldier, at (20,0,7), faces -x straight at him but is put to
			// sleep after one step. Neither may see him or hurt him, and the sleeper must not move
			// from its spawn point.
			soldier = Mission.Soldier("AI_Enemy_1", new Vector3(0, 0, 1));
			soldier.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
			Mission.Wall("wall", new Vector3(0, 1, 4), new Vector3(4, 3, 0.5f));
			sleeper = Mission.Soldier("AI_Enemy_2", new Vector3(20, 0, 7));
			sleeper.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		});
		Engine.Step();
		sleeper.gameObject.SendMessage("SleepHit", 1f);
		float life = PlayerLife;
		Seconds(3f);
		Assert.Equal(0, AgentNavMeshScript.playerSeenCount);
		Assert.Equal(life, PlayerLife);
		Assert.Equal(new Vector3(20, 0, 7), sleeper.transform.position);
	}

	[Fact]
	public void AWatchdogHearsChasesAndBitesAndTheDogBombBlowsUpNearItsTarget()
	{
		Field(new Vector3(0, 0, 5));
		// The dog starts 4 behind the player at z=5, facing him. Within 6 seconds it must have
		// seen him at least once and bitten him.
		WatchDogAgentScript dog = Spawn<WatchDogAgentScript>("AI_WatchDog_1", new Vector3(0, 0, 1), new Vector3(0, 0, 1));
		float life = PlayerLife;
		Seconds(6f);
		Assert.True(WatchDogAgentScript.playerSeenCount >= 1);
		Assert.True(PlayerLife < life);

		ProximityBombScript bomb = null;
		LifeScript ring2 = null;
		Engine.Build(() => {
			WatchDogAgentScript bomber = Mission.Beast<WatchDogAgentScript>("AI_WatchDog_2", new Vector3(40, 0, 0), "Body");
			// The bomb is a child of the second dog, linked back to it through dogAgent. Its
			// target is a point named "tank" at x=60.
			GameObject pack = Kit.Obj("/AI_WatchDog_2/bomb");
			pack.Add<AudioSource>();
			pack.Add<ParticleSystem>();
			bomb = pack.Add<ProximityBombScript>();
			bomb.dogAgent = bomber;
			bomb.explosionEffectPrefab = Engine.Prefab("explosion");
			bomb.soundTagBomb = Engine.Prefab("soundTag").transform;
			bomber.dogTarget = Mission.PatrolPoint("tank", new Vector3(60, 0, 0));
			ring2 = Mission.Soldier("AI_Enemy_near", new Vector3(44, 0, 0)).GetComponent<LifeScript>();
		});
		// After the blast at x=59, the soldier at x=44 is 15 away and must lose exactly 97 of its
		// 5000 life, with armor 3.
		ring2.life = ring2.remainingLife = 5000;
		ring2.armor = 3;
		// Shot as it reaches the tank: it goes off once.
		bomb.gameObject.SendMessage("BulletHitStrong", 100000f);
		bomb.transform.position = new Vector3(59, 0, 0);
		Seconds(0.6f);
		Assert.True(bomb.isDead);
		Assert.Equal(5000f - 97f, ring2.remainingLife);
	}

	[Fact]
	public void ABigCatStalksChasesAndClawsLightThenHeavy()
	{
		Field(new Vector3(0, 0, 4));
		BigCatAgentScript cat = Spawn<BigCatAgentScript>("AI_BigCat_1", new Vector3(0, 0, 1), new Vector3(0, 0, 1));
		LifeScript life = player.GetComponent<LifeScript>();
		life.armor = 3;
		life.life = life.remainingLife = 5000;
		float before = PlayerLife;
		System.Collections.Generic.List<float> hits = new System.Collections.Generic.List<float>();
		// The loop records each drop in player life as a separate hit, for up to 600 steps or
		// until two hits are recorded. With armor 3 the cat's light and heavy claws must cost
		// exactly 37 and then 77.
		for (int i = 0; i < 600 && hits.Count < 2; i++) {
			Engine.Step();
			if (PlayerLife < before) { hits.Add(before - PlayerLife); before = PlayerLife; }
		}
		Assert.Equal(1, BigCatAgentScript.playerSeenCount);
		Assert.Equal(new[] { 37f, 77f }, hits.ToArray());
	}

	[Fact]
	public void AZombiePausesAtEachPatrolPoint()
	{
		Field(new Vector3(60, 0, 60));
		TZombieAgentScript zombie = Spawn<TZombieAgentScript>("AI_Zombie_1", new Vector3(0, 0, 0), new Vector3(0, 0, 1));
		Engine.Build(() => Mission.PatrolPoint("B", new Vector3(0, 0, 4)));
		// Each loop steps until the zombie reaches an end of its patrol, from z=0 to the point at
		// z=4, within 2000 steps. The 2-second check after each loop shows it paused there rather
		// than turning straight back.
		for (int i = 0; i < 2000 && zombie.transform.position.z < 3.5f; i++) Engine.Step();
		Assert.True(zombie.transform.position.z >= 3.5f);
		Seconds(2f);
		Assert.True(zombie.transform.position.z >= 3.5f);
		for (int i = 0; i < 2000 && zombie.transform.position.z > 0.5f; i++) Engine.Step();
		Assert.True(zombie.transform.position.z <= 0.5f);
		Seconds(2f);
		Assert.True(zombie.transform.position.z <= 0.5f);
	}

	[Fact]
	public void ZombiesAndFatJoeHuntTheLivingAndTheirDeathsCount()
	{
		Field(new Vector3(0, 0, 3));
		TZombieAgentScript zombie = Spawn<TZombieAgentScript>("AI_Zombie_1", new Vector3(0, 0, 0), new Vector3(0, 0, 1));
		// isMonster makes the kill count in LifeScript.monsterDeadCount, which must reach 1 for
		// the zombie and 2 after Fat Joe.
		zombie.GetComponent<LifeScript>().isMonster = true;
		float life = PlayerLife;
		Seconds(6f);
		Assert.True(PlayerLife < life);
		zombie.gameObject.SendMessage("MeleeHitStrong", 5000f);
		Assert.Equal(1, LifeScript.monsterDeadCount);

		// The zombie's blows pushed the player off; he comes back.
		player.transform.position = new Vector3(0, 0, 3);
		// Fat Joe starts 3 to the player's right on x, facing -x toward him.
		FatJoeZombieScript joe = Spawn<FatJoeZombieScript>("AI_FatJoe", new Vector3(3, 0, 3), new Vector3(-1, 0, 0));
		joe.GetComponent<LifeScript>().isMonster = true;
		life = PlayerLife;
		Seconds(8f);
		Assert.True(FatJoeZombieScript.playerSeenCount >= 1);
		Assert.True(PlayerLife < life);
		joe.gameObject.SendMessage("MeleeHitStrong", 5000f);
		Assert.Equal(2, LifeScript.monsterDeadCount);
	}
}

public class MachineEnemyTests : GameTest
{
	GameObject player;

	/// <summary>
	/// Every test here starts from the Chapter2 Mission_17 HUD and player, at the given position.
	/// </summary>
	void Field(Vector3 playerAt) { player = PlayerOnField("Chapter2", "Mission_17", playerAt); }

	float PlayerLife { get { return player.GetComponent<LifeScript>().remainingLife; } }

	/// <summary>
	/// The two vehicle kinds, in the same name-for-type form as EnemyTests.Kinds, for the shared
	/// vehicle theories.
	/// </summary>
	public static readonly TheoryData<Type, string> Vehicles = new TheoryData<Type, string> {
		{ typeof(TankAgentScript), "AI_Panzer_1" }, { typeof(TruckSystemScript), "AI_Truck_1" },
	};

	[Fact]
	public void ATurretWarmsUpAimsAndFiresEmpStunsItAndDestroyedItStops()
	{
		Field(new Vector3(0, 0, 6));
		CSingleBarrelTurretScript turret = null;
		Engine.Build(() => turret = Mission.Turret("turret", new Vector3(0, 0, 0)));
		// The player is 6 ahead. The turret must not hurt him in the first 0.2 seconds but must
		// within 3 seconds. An EMP hit must silence it for 2 seconds and turn its light red. After
		// it is destroyed, 3 seconds must pass with no damage.
		turret.isEnabled = true;
		float life = PlayerLife;
		Seconds(0.2f);
		Assert.Equal(life, PlayerLife);
		Seconds(3f);
		Assert.True(PlayerLife < life);

		turret.gameObject.SendMessage("EMPHit", 1f);
		life = PlayerLife;
		Seconds(2f);
		Assert.Equal(life, PlayerLife);
		Assert.Equal(Color.red, turret.activeColor.renderer.material.color);

		Seconds(4f);
		turret.gameObject.SendMessage("BulletHitStrong", 100000f);
		life = PlayerLife;
		Seconds(3f);
		Assert.Equal(life, PlayerLife);
	}

	[Fact]
	public void ATankChasesAndFiresItsCrewGetOutWhenItsEngineDies()
	{
		Field(new Vector3(0, 0, 12));
		TankAgentScript tank = null;
		AgentNavMeshScript crew = null;
		Engine.Build(() => {
			tank = Mission.Beast<TankAgentScript>("AI_Panzer_1", new Vector3(0, 0, 0));
			// The crew soldier waits inactive 30 behind the tank as enemyOperator1. gunRange and
			// visibilityDistance of 15 put the player, 12 ahead, within both.
			crew = Mission.Soldier("AI_Enemy_crew", new Vector3(0, 0, -30));
			crew.gameObject.SetActive(false);
			tank.enemyOperator1 = crew.gameObject;
			tank.isRunning = true;
			// The turret and its machine gun sit above the crew's heads; the gun reaches past ten.
			tank.turretHead.transform.localPosition = new Vector3(0, 2.2f, 0);
			tank.gunRange = 15f;
			tank.visibilityDistance = 15f;
		});
		float life = PlayerLife;
		Seconds(8f);
		Assert.Equal(1, TankAgentScript.playerSeenCount);
		Assert.Contains(tank.audio.OneShots, clip => clip.name == "allertSound");
		Assert.True(PlayerLife < life);

		// Destroying the engine part must disable the tank's NavMeshAgent within half a second and
		// bring the crew out within 4 of the tank. Two seconds on, there must be no
		// MachineLifeScript errors.
		tank.engineLife.SendMessage("BulletHitStrong", 100000f);
		Seconds(0.5f);
		Assert.False(tank.GetComponent<NavMeshAgent>().enabled);
		Assert.True(crew.gameObject.activeSelf);
		Assert.True(Vector3.Distance(crew.transform.position, tank.transform.position) < 4f);
		Seconds(2f);
		Assert.DoesNotContain(Engine.Errors, e => e.StartsWith("MachineLifeScript"));
	}

	[Theory, MemberData(nameof(Vehicles))]
	public void AVehiclesMachineGunFiresAtCloseRange(Type kind, string name)
	{
		Field(new Vector3(0, 0, 7));
		MonoBehaviour vehicle = EnemyTests.Enemy(kind, name, Vector3.zero);
		((GameObject)kind.GetField("turretHead").GetValue(vehicle)).transform.localPosition = new Vector3(0, 2.2f, 0);
		float life = PlayerLife;
		Seconds(8f);
		Assert.True(PlayerLife < life);
	}

	[Theory, MemberData(nameof(Vehicles))]
	public void AVehicleThatLosesItsTargetMidVolleyHoldsItsFire(Type kind, string name)
	{
		Field(new Vector3(0, 0, 14));
		MonoBehaviour vehicle = EnemyTests.Enemy(kind, name, Vector3.zero);
		GameObject turret = (GameObject)kind.GetField("turretHead").GetValue(vehicle);
		turret.transform.localPosition = new Vector3(0, 2.2f, 0);
		// The player is 14 ahead, inside the visibility of 15. A cannon interval of 40 must still
		// give a cannon shot within 3 seconds. He then jumps out of reach mid-volley, and the next
		// 2 seconds must log no error.
		kind.GetField("cannonLoadingInterval").SetValue(vehicle, 40);
		kind.GetField("visibilityDistance").SetValue(vehicle, 15f);
		Seconds(3f);
		Assert.Contains(turret.audio.OneShots, clip => clip.name == "tankCannonSound");
		player.transform.position = new Vector3(0, 0, 60);
		Seconds(2f);
		Assert.Empty(Engine.Errors);
	}

	[Theory, MemberData(nameof(Vehicles))]
	public void AVehicleReachingATaggedPointPatrolsOnToAnother(Type kind, string name)
	{
		Field(new Vector3(60, 0, 60));
		MonoBehaviour vehicle = EnemyTests.Enemy(kind, name, Vector3.zero);
		// With walkSpeed 5 and a patrol point at z=30, the vehicle must be past z=19 after 4.5
		// seconds. Two seconds later it must be back under 15, heading for its other point.
		kind.GetField("patrolWait").SetValue(vehicle, 1);
		kind.GetField("walkSpeed").SetValue(vehicle, 5f);
		Engine.Build(() => Mission.PatrolPoint("B", new Vector3(0, 0, 30)));
		Seconds(4.5f);
		Assert.True(vehicle.transform.position.z >= 19f);
		Seconds(2f);
		Assert.True(vehicle.transform.position.z < 15f);
	}

	[Fact]
	public void SoldiersRunToTheirTankAndBoardIt()
	{
		Field(new Vector3(60, 0, 60));
		TankAgentScript tank = null;
		AgentNavMeshScript soldier = null;
		Transform place = null;
		Engine.Build(() => {
			tank = Mission.Beast<TankAgentScript>("AI_Panzer_1", new Vector3(0, 0, 0));
			// The loop repeats the run order and the boarding check every step, for up to 400
			// steps, until the soldier is deactivated by boarding. The tank starts with no
			// operators and must end with exactly 1.
			tank.tankOperators = 0;
			place = Mission.PatrolPoint("tankPlace", new Vector3(2, 0, 0));
			soldier = Mission.Soldier("AI_Enemy_1", new Vector3(2, 0, 12));
			soldier.noLooking = true;
		});
		for (int i = 0; i < 400 && soldier.gameObject.activeSelf; i++) {
			AgentCharacterBehaviors.agentSetRunTo(soldier, place);
			AgentCharacterBehaviors.checkAgentGoTank(soldier, place, tank, tank.enemyOperator1);
			Engine.Step();
		}
		Assert.False(soldier.gameObject.activeSelf);
		Assert.Equal(1, tank.tankOperators);
	}

	/// <summary>A vehicle that drives along a straight route 100 long, with its marks and parts.</summary>
	static T OnRoute<T>(string name) where T : PlaneAI
	{
		// The route runs from the origin along +z, so a driver's location equals the vehicle's z,
		// which the truck test checks on both.
		WhiteCat.Path route = Kit.Obj("/route").Add<WhiteCat.Path>();
		route.nodes.Add(new Vector3(0, 0, 0));
		route.nodes.Add(new Vector3(0, 0, 100));
		GameObject body = Kit.Obj("/" + name);
		body.Add<AudioSource>();
		body.Add<Animator>();
		body.Add<WhiteCat.PathDriver>().path = route;
		Mission.Marks(body);
		T ai = body.Add<T>();
		ai.showDebugTargetTrail = false;
		Mission.Parts(ai);
		return ai;
	}

	[Fact]
	public void PlanesAndTrucksFollowTheirPathAndSendTheirCrewWhenTheySenseThePlayer()
	{
		Field(new Vector3(0, 0, 40));
		PlaneAI plane = null;
		AgentNavMeshScript crew = null;
		Engine.Build(() => {
			plane = OnRoute<AI_Car>("truck");
			plane.gameObject.Add<Collider>().size = new Vector3(2, 2, 4);
			plane.visibilityDistance = 15f;
			crew = Mission.Soldier("AI_Enemy_driver", new Vector3(0, 0, -30));
			crew.gameObject.SetActive(false);
			plane.enemyOperator1 = crew.gameObject;
			plane.numOperators = 1;
		});
		AI_Car car = (AI_Car)plane;
		// Started at location 5, the truck must be between 14 and 16 a second later, about 10 per
		// second. Within another 2.5 seconds, with the player at z=40 and visibility 15, it must
		// sense him and release its inactive driver.
		car.carDriver.location = 5;
		car.isRunning = true;
		Seconds(1f);
		Assert.InRange(car.carDriver.location, 14f, 16f);
		Assert.InRange(car.transform.position.z, 14f, 16f);

		Seconds(2.5f);
		Assert.True(car.enemySensed);
		Assert.True(crew.gameObject.activeSelf);
	}

	[Fact]
	public void APlaneAlertsOnceForASoundAndItsPassivePartStarts()
	{
		Field(new Vector3(60, 0, 60));
		PlaneAI plane = null;
		Engine.Build(() => {
			plane = OnRoute<PlaneAI>("plane");
			GameObject wing = Kit.Obj("/plane/wing");
			wing.Add<AudioSource>();
			// The wing is a passive second PlaneAI sharing the plane's life and propellers. One
			// SoundSenseMsg must raise exactly one allertSound, and the passive part must run
			// without errors.
			PlaneAI part = wing.Add<PlaneAI>();
			part.isPassive = true;
			part.noLooking = true;
			part.showDebugTargetTrail = false;
			part.vehicleLife = plane.vehicleLife;
			part.leftProppeler = plane.leftProppeler;
			part.rightProppeler = plane.rightProppeler;
		});
		plane.isRunning = true;
		plane.gameObject.SendMessage("SoundSenseMsg", 1);
		Seconds(1f);
		Assert.Empty(Engine.Errors);
		Assert.Single(plane.audio.OneShots, clip => clip.name == "allertSound");
	}

	/// <summary>A train of an engine and three cars on a straight track 500 long.</summary>
	static TrainEngineScript Train(float speed, float at)
	{
		TrainEngineScript train = null;
		Engine.Build(() => {
			WhiteCat.Path rails = Kit.Obj("/rails").Add<WhiteCat.Path>();
			rails.nodes.Add(new Vector3(0, 0, 0));
			rails.nodes.Add(new Vector3(0, 0, 500));
			// The engine and all three cars ride the same rails, each starting at the same
			// location.
			foreach (string car in new[] { "/engine", "/car1", "/car2", "/car3" }) {
				GameObject go = Kit.Obj(car);
				go.Add<AudioSource>();
				go.Add<Rigidbody>();
				go.Add<WhiteCat.PathDriver>().path = rails;
				go.GetComponent<WhiteCat.PathDriver>().location = at;
			}
			train = Kit.Get("/engine").Add<TrainEngineScript>();
			train.engineDriver = Kit.Get("/engine").GetComponent<WhiteCat.PathDriver>();
			train.backTrainDriver1 = Kit.Get("/car1").GetComponent<WhiteCat.PathDriver>();
			train.backTrainDriver2 = Kit.Get("/car2").GetComponent<WhiteCat.PathDriver>();
			train.backTrainDriver3 = Kit.Get("/car3").GetComponent<WhiteCat.PathDriver>();
			Mission.Parts(train);
			train.speed = speed;
		});
		return train;
	}

	[Fact]
	public void ATrainOnAFractionalTimerStartsHornsOnceAndStopsAtItsStopLocation()
	{
		Field(new Vector3(60, 0, 60));
		TrainEngineScript train = Train(10f, 0f);
		// The start timer is fractional. At speed 10 the train must have started within 5 seconds,
		// horned exactly once on passing 5, and stopped between 30 and 30.3.
		train.startTimer = 0.33f;
		train.hornLocation = 5f;
		train.stopLocation = 30f;
		Seconds(5f);
		Assert.True(train.isStart);
		Assert.InRange(train.engineDriver.location, 30f, 30.3f);
		Assert.Single(train.audio.OneShots, clip => clip.name == "hornSound");
	}

	[Theory]
	[InlineData(10f, 0f, 20f, 14f)]
	[InlineData(-10f, 300f, 200f, 22f)]
	public void TheTrainStopsAtItsStationGoesOnAndDerailsWhereItsTrackIsCut(float speed, float at, float station, float reachIn)
	{
		Field(new Vector3(60, 0, 60));
		TrainEngineScript train = Train(speed, at);
		train.stationStopLocation = station;
		// The station stop delay is 100, and the train must be running again 4 seconds after
		// stopping, further along in its direction of travel.
		train.stationStopDelay = 100;
		Seconds(reachIn);
		Assert.False(train.isRunning);
		float stop = train.engineDriver.location;
		// Past the station in its direction of travel, by at most 60.
		Assert.InRange((stop - station) * speed, 0f, 600f);
		Seconds(4f);
		Assert.True(train.isRunning);
		Assert.True((train.engineDriver.location - stop) * speed > 0f);

		// A wall placed 3 ahead of the track look point must derail and stop the train within a
		// second.
		Mission.Wall("cut", train.trackLookPoint.position + train.trackLookPoint.forward * 3f, new Vector3(2, 2, 0.5f));
		Seconds(1f);
		Assert.True(train.isDerailed);
		Assert.False(train.isRunning);
	}

	[Fact]
	public void TheHelicopterStartsWhenTheGeneralArrivesAndClimbs()
	{
		Field(new Vector3(60, 0, 60));
		HelicopterMain heli = null;
		AgentNavMeshScript general = null;
		Engine.Build(() => {
			GameObject body = Kit.Obj("/helicopter");
			body.Add<AudioSource>();
			body.Add<Animator>();
			heli = body.Add<HelicopterMain>();
			heli.oMark = Kit.Obj("/helicopter/oMark").Add<ParticleSystem>();
			heli.groundMark = Kit.Obj("/helicopter/groundMark").Add<ParticleSystem>();
			heli.flightPoint = Kit.Obj("/flightPoint").At(0, 80, 0).transform;
			// The pad's trigger of radius 2 sits at the helicopter. The general starts 10 away and
			// must not start the engine in the first second. Moved to 1 away, he must start it and
			// its sound within half a second.
			GameObject pad = Kit.Obj("/helicopter/pad");
			pad.Add<Collider>().isTrigger = true;
			pad.GetComponent<Collider>().radius = 2;
			pad.Add<HelicopterEngineStart>().mainScript = heli;
			general = Mission.Soldier("AI_Enemy_GermanGeneral", new Vector3(0, 0, 10));
			general.noLooking = true;
		});
		Seconds(1f);
		Assert.False(heli.isStartEngine);
		general.transform.position = new Vector3(0, 0, 1);
		Seconds(0.5f);
		Assert.True(heli.isStartEngine);
		Assert.True(heli.audio.isPlaying);
		// Take-off is requested directly. Ten seconds later the helicopter must be above 1, with
		// its oMark emission off.
		heli.isTakeOff = true;
		Seconds(10f);
		Assert.True(heli.transform.position.y > 1f);
		Assert.False(heli.oMark.enableEmission);
	}
}
