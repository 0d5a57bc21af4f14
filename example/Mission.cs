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
		Kit.Obj(Hud).At(0, -1000f, 0).Add<Camera>();
		Kit.Text(Hud + "/topHUD/TimeText");
		Kit.Text(Hud + "/topHUD/MissionStatText");
		Kit.Obj(Hud + "/topHUD/lifeLine");
		Kit.Obj(Hud + "/topHUD/lifePanelLine/lifePanelLineExt");
		Kit.Obj(Hud + "/topHUD/battLine");
		Kit.Text(Hud + "/gearsPanel/gearsPanel1/buttons_Gun1/gun1BulletsCount");
		Kit.Text(Hud + "/gearsPanel/gearsPanel1/buttons_Gun2/gun2BulletsCount");
		Kit.Text(Hud + "/gearsPanel/gearsPanel1/buttons_Gun3/gun3BulletsCount");
		Kit.Text(Hud + "/gearsPanel/gearsPanel2_B1/buttons_Gun1_Bullet1/gun1bulletsCount");
		Kit.Obj(Hud + "/BOMBDEFUSALDialog");
		Kit.Button(Hud + "/gearsPanel/buttonSlideGun").Tag("GameButton").At(-3f, -1.5f, 10f);
		Kit.Button(Hud + "/topHUD/buttons_pause").Tag("GameButton").At(3f, 1.5f, 10f);
	}

	/// <summary>The gamepad's HUD cursor, which also drives the player from the pad.</summary>
	public static HardControllerScript HardController()
	{
		GameObject cursor = Kit.Obj(Hud + "/HardController");
		cursor.Add<Renderer>();
		HardControllerScript pad = cursor.Add<HardControllerScript>();
		pad.rayCastPoint = Kit.Obj(Hud);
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

	/// <summary>A character: body and head colliders, agent, animation, sound, life, guns and voice.</summary>
	static GameObject Character(string name, Vector3 at, string tag, string headTag)
	{
		GameObject body = Kit.Obj("/" + name).Tag(tag).At(at.x, at.y, at.z);
		Collider collider = body.Add<Collider>();
		collider.size = new Vector3(0.6f, 1.8f, 0.6f);
		collider.center = new Vector3(0, 0.9f, 0);
		body.Add<NavMeshAgent>();
		body.Add<Animation>();
		body.Add<AudioSource>();
		GameObject head = Kit.Obj("/" + name + "/Head").Tag(headTag).At(0, 1.65f, 0);
		head.Add<Collider>().radius = 0.15f;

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
		PlayerSFXScript sounds = body.Add<PlayerSFXScript>();
		foreach (var field in typeof(PlayerSFXScript).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(sounds, Kit.Clip(field.Name));
		body.Add<SoundSensingFlagsScript>();
		return body;
	}

	/// <summary>The player, MainPlayer, on layer 10 with the gauges and the melee hands.</summary>
	public static GameObject Player(Vector3 at)
	{
		GameObject player = Character("MainPlayer", at, "Player", "PlayerHead");
		player.layer = 10;
		RpgCharachterScript character = player.GetComponent<RpgCharachterScript>();
		character.meleeRhandPrefab = MeleeHand("MeleeRhand");
		character.meleeLhandPrefab = MeleeHand("MeleeLhand");
		player.Add<PlayerLifeGuageScript>();
		player.Add<PlayerBatteryGuageScript>();
		return player;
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
		AI_StateMarksScript marks = body.Add<AI_StateMarksScript>();
		marks.allertMarkPrefab = Prefab("allertMark");
		marks.questionMarkPrefab = Prefab("questionMark");
		marks.sleepingMarkPrefab = Prefab("sleepingMark");
		AgentNavMeshScript agent = body.Add<AgentNavMeshScript>();
		agent.meleeHitEffectPrefab = Prefab("meleeHit").Add<ParticleSystem>();
		agent.showDebugTargetTrail = false;
		agent.originPatrolPoint = PatrolPoint(name + "_patrol", at);
		agent.isOnOnePosition = true;
		return agent;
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
