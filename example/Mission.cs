using System;
using UnityEngine;

/// <summary>
/// What the mission scenes hold, as prefabs and scene objects would: the HUD, the player, soldiers
/// and the objects around them, with the real scripts on them.
/// </summary>
public static class Mission
{
	public const string Hud = "/HUDCamera";

	static GameObject Prefab(string name)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.Add<Renderer>();
		return prefab;
	}

	/// <summary>The HUD objects the player's and the monitor's scripts look up.</summary>
	public static void MissionHud()
	{
		// Far below the field, so that shots and sight lines never cross it.
		Kit.HudCamera(Kit.Obj(Hud).At(0, -1000f, 0));
		Kit.Text(Hud + "/topHUD/TimeText");
		Kit.Text(Hud + "/topHUD/MissionStatText");
		Kit.Obj(Hud + "/topHUD/lifeLine");
		Kit.Obj(Hud + "/topHUD/lifePanelLine/lifePanelLineExt");
		Kit.Obj(Hud + "/topHUD/battLine");
		Kit.Text(Hud + "/gearsPanel/gearsPanel1/buttons_Gun1/gun1BulletsCount");
		Kit.Text(Hud + "/gearsPanel/gearsPanel1/buttons_Gun2/gun2BulletsCount");
		Kit.Text(Hud + "/gearsPanel/gearsPanel1/buttons_Gun3/gun3BulletsCount");
		Kit.Text(Hud + "/gearsPanel/gearsPanel2_B1/buttons_Gun1_Bullet1/gun1bulletsCount");
		BombDefusalDialog();
		Kit.Button(Hud + "/topHUD/buttons_pause").Tag("GameButton").At(3f, 1.5f, 10f);
		// The pad's START mark beside it, shown in hardware-key mode.
		GameObject padMark = Kit.Obj(Hud + "/topHUD/buttons_pause/padMark").At(0.6f, 0);
		padMark.Add<SpriteRenderer>();
		padMark.Add<ControllerButtonmark>();
		GearPanel();
	}

	/// <summary>The bomb defusal dialog: its panel, hidden, with the countdown and the defuse button.</summary>
	static void BombDefusalDialog()
	{
		string dialog = Hud + "/BOMBDEFUSALDialog";
		BombDefusalDialog script = Kit.Obj(dialog).Add<BombDefusalDialog>();
		script.bombDefusalGUI = Kit.Obj(dialog + "/BombDefusal");
		BombDefusalScript defusal = script.bombDefusalGUI.Add<BombDefusalScript>();
		defusal.timerText = Kit.Text(dialog + "/BombDefusal/timer");
		defusal.progressBar = Kit.Obj(dialog + "/BombDefusal/progress").transform;
		Kit.Button(dialog + "/BombDefusal/Button").Tag("GameButton").Add<BombDefuseButton>();
		Scenes.MenuMusic();
		script.bombDefusalGUI.Off();
	}

	/// <summary>
	/// A bomb of the C4E kind: a timed bomb, a land mine, a gas tank or a shell. Its blast leaves
	/// an explosion with a DetonatorForce and a sound tag.
	/// </summary>
	public static C4EBombScript Bomb(string name, Vector3 at)
	{
		GameObject bomb = Kit.Obj("/" + name).At(at.x, at.y, at.z);
		bomb.Add<Collider>().radius = 0.3f;
		bomb.Add<AudioSource>();
		bomb.Add<Renderer>();
		bomb.Add<Rigidbody>();
		bomb.Add<ParticleSystem>();
		C4EBombScript script = bomb.Add<C4EBombScript>();
		script.explosionEffectPrefab = Prefab("explosion");
		script.explosionEffectPrefab.Add<DetonatorForce>();
		script.ignitorEffectPrefab = script.explosionEffectPrefab;
		script.soundTagBomb = Prefab("soundTagBomb").transform;
		return script;
	}

	/// <summary>A cannon shell: a timed bomb fired at its target.</summary>
	static GameObject Shell()
	{
		GameObject shell = Prefab("cannonShell");
		shell.Add<AudioSource>();
		shell.Add<ParticleSystem>();
		C4EBombScript bomb = shell.Add<C4EBombScript>();
		bomb.isTimeBomb = true;
		bomb.explosionEffectPrefab = Prefab("explosion");
		bomb.explosionEffectPrefab.Add<DetonatorForce>();
		bomb.soundTagBomb = Prefab("soundTagBomb").transform;
		return shell;
	}

	/// <summary>A crate: a destructible object, tagged DObjects.</summary>
	public static ObjectLifeScript Crate(string name, Vector3 at)
	{
		GameObject crate = Standing(name, at, "DObjects", new Vector3(1, 1, 1));
		crate.Add<AudioSource>();
		crate.Add<Rigidbody>();
		ObjectLifeScript life = crate.Add<ObjectLifeScript>();
		life.destroyEffectPrefab = Prefab("crateBreak").Add<ParticleSystem>();
		return life;
	}

	/// <summary>The gamepad's HUD cursor, which also drives the player from the pad.</summary>
	public static HardControllerScript HardController()
	{
		GameObject cursor = Kit.Obj(Hud + "/HardController");
		cursor.Add<Renderer>();
		HardControllerScript pad = cursor.Add<HardControllerScript>();
		// In front of the HUD plane, where the HUD camera looks from.
		pad.rayCastPoint = Kit.Obj(Hud + "/rayCastPoint").At(0, 0, -10f);
		return pad;
	}

	/// <summary>The on-screen controls and the game camera on _GAME_STATE.</summary>
	public static RpgCharacterControlScript GameState()
	{
		GameObject state = Kit.Obj("/_GAME_STATE");
		RpgCharacterControlScript controls = state.Add<RpgCharacterControlScript>();
		controls.ctrl = state.Add<TouchController>();
		controls.controlsView = Kit.Obj("/_GAME_STATE/controls");
		controls.gameCamera = Kit.Obj("/Main Camera").transform;
		Kit.Obj("/Main Camera").Add<Camera>();
		Kit.Obj("/Main Camera").Add<AudioListener>();
		ThirdPersonCamera follow = Kit.Obj("/Main Camera").Add<ThirdPersonCamera>();
		follow.lookPoint = Kit.Obj("/Main Camera/lookPoint").transform;
		follow.showDebugTargetTrail = false;
		return controls;
	}

	public static MusicScript Music()
	{
		GameObject music = Kit.Obj("/GameMusic");
		music.Add<AudioSource>();
		MusicScript script = music.Add<MusicScript>();
		script.gameNormal = Kit.Clip("gameNormal");
		script.chaseMusic = Kit.Clip("chaseMusic");
		script.heartBeat = Kit.Clip("heartBeat");
		script.missionComplete = Kit.Clip("missionComplete");
		return script;
	}

	/// <summary>A tagged object standing at the point, with a box collider of the given size.</summary>
	static GameObject Standing(string name, Vector3 at, string tag, Vector3 size)
	{
		GameObject obj = Kit.Obj("/" + name).Tag(tag).At(at.x, at.y, at.z);
		Collider box = obj.Add<Collider>();
		box.size = size;
		box.center = new Vector3(0, size.y / 2, 0);
		return obj;
	}

	/// <summary>A body of the given height: its box and head colliders, agent, animation and sound.</summary>
	static GameObject Body(string name, Vector3 at, string tag, string headTag, float height)
	{
		GameObject body = Standing(name, at, tag, new Vector3(height / 3, height, height / 3));
		body.Add<NavMeshAgent>();
		body.Add<Animation>();
		body.Add<AudioSource>();
		Kit.Obj("/" + name + "/Head").Tag(headTag).At(0, height - 0.15f, 0).Add<Collider>().radius = 0.15f;
		return body;
	}

	/// <summary>A character: body and head colliders, agent, animation, sound, life, guns and voice.</summary>
	static GameObject Character(string name, Vector3 at, string tag, string headTag)
	{
		GameObject body = Body(name, at, tag, headTag, 1.8f);
		GameObject head = Kit.Get("/" + name + "/Head");

		LifeScript life = body.Add<LifeScript>();
		life.headCollider = head.GetComponent<Collider>();
		life.bloodPuddlePrefab = Prefab("bloodPuddle");
		RpgCharachterScript character = body.Add<RpgCharachterScript>();
		character.headLookPoint = head.transform;
		GunSelectionScript guns = body.Add<GunSelectionScript>();
		foreach (string model in new[] { "gun1", "gun2", "gun3", "gun4", "gun1Laser", "gun1Supp" })
			Kit.Obj("/" + name + "/" + model).Off();
		guns.gun1Model = Kit.Get("/" + name + "/gun1");
		guns.gun2Model = Kit.Get("/" + name + "/gun2");
		guns.gun3Model = Kit.Get("/" + name + "/gun3");
		guns.gun4Model = Kit.Get("/" + name + "/gun4");
		guns.gun1LaserModel = Kit.Get("/" + name + "/gun1Laser");
		guns.gun1SuppModel = Kit.Get("/" + name + "/gun1Supp");
		LaserPointerScript laser = guns.gun1LaserModel.Add<LaserPointerScript>();
		laser.laserTrail = guns.gun1LaserModel.Add<LineRenderer>();
		laser.aimCircle = Kit.Obj("/" + name + "/gun1Laser/aimCircle").At(0, 0, 10).transform;
		PlayerSFXScript sounds = body.Add<PlayerSFXScript>();
		foreach (var field in typeof(PlayerSFXScript).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(sounds, Kit.Clip(field.Name));
		body.Add<SoundSensingFlagsScript>();
		return body;
	}

	/// <summary>
	/// The player, MainPlayer, on layer 10: the gauges, the melee hands, the attire on its texture,
	/// the armour with its sphere shield and, in a mission, the special gear.
	/// </summary>
	public static GameObject Player(Vector3 at)
	{
		GameObject player = Character("MainPlayer", at, "Player", "PlayerHead");
		player.layer = 10;
		RpgCharachterScript character = player.GetComponent<RpgCharachterScript>();
		character.meleeRhandPrefab = MeleeHand("MeleeRhand");
		character.meleeLhandPrefab = MeleeHand("MeleeLhand");
		bool inMission = Application.loadedLevelName != "CharacterScene";
		player.Add<PlayerLifeGuageScript>();
		player.Add<PlayerBatteryGuageScript>();

		GameObject texture = Kit.Obj("/MainPlayer/texture");
		texture.Add<Renderer>();
		PlayerTexturesScript attire = texture.Add<PlayerTexturesScript>();
		foreach (var field in typeof(PlayerTexturesScript).GetFields()) {
			if (field.FieldType == typeof(Texture)) field.SetValue(attire, new Texture { name = field.Name });
			if (field.FieldType == typeof(GameObject)) {
				GameObject part = Kit.Obj("/MainPlayer/texture/" + field.Name);
				part.Add<Renderer>();
				field.SetValue(attire, part);
			}
		}
		GameObject shield = Kit.Obj("/SphereShield").Tag("EnergyShield");
		shield.Add<Collider>().radius = 1.2f;
		shield.Add<ObjectBulletHitScript>();
		player.Add<ArmorSelectionScript>().sphereShield = shield;

		if (inMission) {
			SGearSelectionScript gear = player.Add<SGearSelectionScript>();
			gear.lightEffect = Kit.Obj("/MainPlayer/lightEffect");
			gear.dragonSkin = Kit.Obj("/MainPlayer/dragonSkin");
			gear.electricEffect = Kit.Obj("/MainPlayer/electricEffect");
			gear.electricEffect.Add<ParticleSystem>();
			gear.positionMarkPrefab = Prefab("positionMark").Add<ParticleSystem>();
		}
		return player;
	}

	/// <summary>
	/// The in-mission gear panel: the slide buttons and, in their panels, the guns, bullets,
	/// armours and special gear, each with its off light; the bomb button. A row each on the right
	/// of the HUD: a hidden panel shows only its first button, left of the screen's edge.
	/// </summary>
	public static void GearPanel()
	{
		string gears = Hud + "/gearsPanel";
		Kit.Obj(gears).At(0, 0, 0.5f);
		float[] rows = { 0.9f, 0.3f, 0.3f, 0.3f, -0.3f, -0.9f };
		string[][] panels = {
			new[] { "buttonSlideGun", "gearsPanel1", "buttons_Gun1", "buttons_Gun2", "buttons_Gun3" },
			new[] { "buttonSlideBullet", "gearsPanel2_B1", "buttons_Gun1_Bullet1", "buttons_Gun1_Bullet2", "buttons_Gun1_Bullet3" },
			new[] { "", "gearsPanel2_B2", "buttons_Gun2_Bullet1", "buttons_Gun2_Bullet2", "buttons_Gun2_Bullet3" },
			new[] { "", "gearsPanel2_B3", "buttons_Gun3_Bullet1", "buttons_Gun3_Bullet2", "buttons_Gun3_Bullet3" },
			new[] { "buttonSlideArmor", "gearsPanel3", "buttons_Armor1", "buttons_Armor2", "buttons_Armor3", "buttons_Armor0" },
			new[] { "buttonSlideGear", "gearsPanel4", "buttons_Gear1", "buttons_Gear2", "buttons_Gear3" } };
		Kit.Obj(gears + "/gearsPanel3/onoff_light_green");
		Kit.Obj(gears + "/gearsPanel4/onoff_light_red");
		for (int row = 0; row < panels.Length; row++) {
			string[] panel = panels[row];
			string path = gears + "/" + panel[1];
			GameObject panelObject = Kit.Obj(path).At(4.95f, rows[row]);
			GameObject off = Kit.Obj(path + "/offLight");
			if (panel[0] != "") {
				GameObject slide = Kit.Button(gears + "/" + panel[0]).Tag("GameButton").At(1.7f, rows[row]);
				GearPanelSlideScript script = slide.Add<GearPanelSlideScript>();
				script.uiButtonItem = slide.GetComponent<tk2dUIItem>();
				script.gearPanel = panelObject;
				script.gearOff = off;
			}
			for (int i = 2; i < panel.Length; i++) {
				GameObject button = Kit.Button(path + "/" + panel[i]).At(-0.98f + 0.6f * (i - 2), 0);
				Kit.Obj(path + "/" + panel[i] + "/offLight");
			}
			for (int i = 2; i < panel.Length; i++) {
				GunGearsScript script = Kit.Get(path + "/" + panel[i]).Add<GunGearsScript>();
				script.button2 = Kit.Get(path + "/" + panel[i == 2 ? 3 : 2]);
				script.button3 = Kit.Get(path + "/" + panel[i == 4 ? 3 : 4]);
				script.gearPanel = panelObject;
				script.offLight = Kit.Get(path + "/" + panel[i] + "/offLight");
				for (int b = 1; b <= 3; b++) {
					string bullets = gears + "/gearsPanel2_B" + b;
					typeof(GunGearsScript).GetField("bulletSP" + b + "_panel").SetValue(script, Kit.Obj(bullets));
					typeof(GunGearsScript).GetField("bulletSP" + b + "_offLight").SetValue(script, Kit.Obj(bullets + "/offLight"));
				}
			}
		}
		GameObject bomb = Kit.Button(gears + "/buttons_Bomb1").Tag("GameButton").At(3.7f, -1.6f);
		PlaceBombButtonScript placer = bomb.Add<PlaceBombButtonScript>();
		placer.numOfBombsText = Kit.Text(gears + "/buttons_Bomb1/count");
		GameObject bombPrefab = Prefab("C3Bomb");
		bombPrefab.Add<AudioSource>();
		placer.bombPrefab = bombPrefab.transform;
	}

	/// <summary>The armour suit's HUD and a suit to walk into: its trigger, on a child, makes its offer.</summary>
	public static GameObject MechSuit(Vector3 at)
	{
		HudArmorPlayerScript hud = Kit.Obj(Hud + "/HUDArmorPlayer").Add<HudArmorPlayerScript>();
		hud.armorPlayerGUI = Kit.Obj(Hud + "/HUDArmorPlayer/panel");
		GameObject button = Kit.Button(Hud + "/HUDArmorPlayer/panel/EnterEjectButton");
		button.GetComponent<tk2dUIItem>().sendMessageTarget = hud.gameObject;
		button.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "EnterEjectButton";
		hud.buttonText = Kit.Text(Hud + "/HUDArmorPlayer/panel/EnterEjectButton/text");
		hud.lifeBar = Kit.Obj(Hud + "/HUDArmorPlayer/panel/lifeBar").transform;
		hud.lifeBar.gameObject.Add<Renderer>();

		GameObject suit = Character("MainPlayer_Armor", at, "Head", "Head");
		suit.layer = 13;
		suit.GetComponent<LifeScript>().armor = 40;
		suit.Add<PlayerBatteryGuageScript>().enabled = false;
		GameObject trigger = Kit.Obj("/MainPlayer_Armor/entry");
		Collider area = trigger.Add<Collider>();
		area.isTrigger = true;
		area.radius = 1.5f;
		trigger.Add<PlayerArmorManager>();
		return suit;
	}

	static GameObject MeleeHand(string name)
	{
		GameObject hand = Prefab(name);
		Collider trigger = hand.Add<Collider>();
		trigger.isTrigger = true;
		trigger.radius = 0.4f;
		hand.Add<MeleeAttackScript>().hitEffect = Prefab("meleeHit").Add<ParticleSystem>();
		return hand;
	}

	/// <summary>An enemy soldier, armed with gun 4 unless told otherwise, patrolling from where he stands.</summary>
	public static AgentNavMeshScript Soldier(string name, Vector3 at, int gun = 4)
	{
		GameObject body = Character(name, at, "Body", "Head");
		body.GetComponent<RpgCharachterScript>().isAI = true;
		body.GetComponent<GunSelectionScript>().selectedGunIndex = gun;
		Marks(body);
		AgentNavMeshScript agent = body.Add<AgentNavMeshScript>();
		agent.meleeHitEffectPrefab = Prefab("meleeHit").Add<ParticleSystem>();
		agent.showDebugTargetTrail = false;
		agent.originPatrolPoint = PatrolPoint(name + "_patrol", at);
		agent.isOnOnePosition = true;
		return agent;
	}

	/// <summary>
	/// An enemy of another kind (dog, big cat, zombie, Fat Joe, tank, truck, turret): a body with
	/// its head, agent, animation, sound, life, marks and sound flags, the AI script given, and its
	/// parts as children: points and heads at eye height, machine parts with their own life,
	/// effects as prefabs.
	/// </summary>
	public static T Beast<T>(string name, Vector3 at, string tag = "Body") where T : MonoBehaviour
	{
		GameObject body = Body(name, at, tag, "Head", 1.6f);
		body.Add<Animator>();
		GameObject head = Kit.Get("/" + name + "/Head");
		LifeScript life = body.Add<LifeScript>();
		life.headCollider = head.GetComponent<Collider>();
		life.bloodPuddlePrefab = Prefab("bloodPuddle");
		Marks(body);
		body.Add<SoundSensingFlagsScript>();
		T ai = body.Add<T>();
		Parts(ai, tag);
		// A vehicle's guns turn with its turret and the barrels' muzzles with their guns.
		foreach (var (child, parent) in new[] { ("gunY", "turretHead"), ("cannonY", "turretHead"), ("gunPoint", "gunY"), ("cannonPoint", "cannonY") }) {
			Component c = Part(ai, child), p = Part(ai, parent);
			if (c != null && p != null) c.transform.parent = p.transform;
		}
		typeof(T).GetField("showDebugTargetTrail")?.SetValue(ai, false);
		return ai;
	}

	/// <summary>
	/// Gives a script's empty fields the parts its object would have: the patrol origin where it
	/// stands, points and heads at eye height, machine parts with their own life, effects and
	/// shells as prefabs, clips, the object's own audio source.
	/// </summary>
	public static void Parts(Component ai, string tag = "Body")
	{
		string name = ai.name;
		foreach (var field in ai.GetType().GetFields()) {
			if (field.IsStatic || field.GetValue(ai) != null) continue;
			string part = "/" + name + "/" + field.Name;
			Type type = field.FieldType;
			object value = null;
			if (field.Name == "originPatrolPoint") value = PatrolPoint(name + "_patrol", ai.transform.position);
			else if (type == typeof(Transform) && field.Name != "patrolPoint2" && field.Name != "dogTarget" && field.Name != "targetPlayer")
				value = field.Name.StartsWith("soundTag") ? Prefab(field.Name).transform : Kit.Obj(part).At(0, 1.2f, 0).transform;
			else if (field.Name == "cannonShellPrefab") value = Shell();
			else if (type == typeof(GameObject) && field.Name.Contains("Prefab")) value = Prefab(field.Name);
			else if (type == typeof(GameObject) && !field.Name.StartsWith("enemyOperator")) value = Kit.Obj(part).At(0, 1.2f, 0);
			else if (type == typeof(ParticleSystem)) value = Prefab(field.Name).Add<ParticleSystem>();
			else if (type == typeof(AudioClip)) value = Kit.Clip(field.Name);
			else if (type == typeof(AudioSource)) value = ai.audio;
			else if (type == typeof(MachineLifeScript)) {
				GameObject machinePart = Kit.Obj(part).Tag(tag).At(0, 0.6f, 0);
				machinePart.Add<Collider>().radius = 0.3f;
				machinePart.Add<AudioSource>();
				MachineLifeScript machineLife = machinePart.Add<MachineLifeScript>();
				machineLife.smokesPrefab = Prefab("smokes");
				machineLife.destroyExplosion = Prefab("destroyExplosion");
				value = machineLife;
			}
			if (value is GameObject go && go.renderer == null) { go.Add<Renderer>(); go.Add<AudioSource>(); }
			if (value is GameObject track && field.Name.Contains("Track")) track.Add<Animator>();
			if (value != null) field.SetValue(ai, value);
		}
	}

	/// <summary>A turret of the single barrel kind, with its own life.</summary>
	public static CSingleBarrelTurretScript Turret(string name, Vector3 at)
	{
		GameObject body = Standing(name, at, "Body", new Vector3(1f, 1f, 1f));
		body.Add<AudioSource>();
		Parts(body.Add<TurretLifeScript>());
		CSingleBarrelTurretScript turret = body.Add<CSingleBarrelTurretScript>();
		Parts(turret);
		// The barrel and the sight turn with the head.
		turret.gunPoint1.parent = turret.turretHead;
		turret.headLookPoint.parent = turret.turretHead;
		return turret;
	}

	static Component Part(Component ai, string field)
	{
		object value = ai.GetType().GetField(field)?.GetValue(ai);
		return value is GameObject go ? go.transform : value as Component;
	}

	/// <summary>The "!", "?" and sleeping marks an enemy shows.</summary>
	public static void Marks(GameObject body)
	{
		AI_StateMarksScript marks = body.Add<AI_StateMarksScript>();
		marks.allertMarkPrefab = Prefab("allertMark");
		marks.questionMarkPrefab = Prefab("questionMark");
		marks.sleepingMarkPrefab = Prefab("sleepingMark");
	}

	public static Transform PatrolPoint(string name, Vector3 at)
	{
		return Kit.Obj("/" + name).Tag("PatrolPoint").At(at.x, at.y, at.z).transform;
	}

	public static GameObject Wall(string name, Vector3 at, Vector3 size)
	{
		GameObject wall = Kit.Obj("/" + name).At(at.x, at.y, at.z);
		wall.Add<Collider>().size = size;
		return wall;
	}
}
