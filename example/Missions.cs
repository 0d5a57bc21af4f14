using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The 80 mission scenes. Each holds the mission HUD, the player at the start, the extraction
/// point 12 units ahead, GameMusic, _GAME_STATE and the MissionMonitor object with its rules. The
/// rules' own Inspector objects (targets, documents, triggers, vehicles) are placed far off the
/// player's way as plain stand-ins of their kind: the real levels are not written.
/// </summary>
public static class Missions
{
	const string Hud = Mission.Hud;
	static int placed;

	public static void Register()
	{
		for (int i = 1; i <= 20; i++) {
			string training = "Training_" + i, mission = "Mission_" + i;
			Engine.Scene(training, () => MissionScene("Training_" + NumberOf(training) + "_Rules"));
			Engine.Scene(mission, () => MissionScene("Mission_" + NumberOf(mission) + "_Rules"));
			Engine.Scene("Chapter2-" + mission, () => MissionScene("C2_Mission_" + NumberOf(mission) + "_Rules"));
			Engine.Scene("Chapter3-" + mission, () => MissionScene("C3_Mission_" + NumberOf(mission) + "_Rules"));
		}
	}

	static string NumberOf(string name) { return name.Substring(name.IndexOf('_') + 1); }

	/// <summary>The rules class of a mission scene, as the scene holds it.</summary>
	public static Type RulesOf(string chapter, string mission)
	{
		string prefix = chapter == "Training" || chapter == "Chapter1" ? "" : "C" + chapter.Substring(7) + "_";
		return typeof(MissionMonitor).Assembly.GetType(prefix + mission + "_Rules");
	}

	static void MissionScene(string rulesName)
	{
		Kit.NewScene();
		placed = 0;
		Mission.MissionHud();
		MissionDialogs();
		Mission.GameState();
		Mission.Music();
		Mission.HardController();
		Mission.Player(new Vector3(0, 0, 1));

		GameObject point = Kit.Obj("/ExtractionPoint").At(0, 0, 13);
		Collider trigger = point.Add<Collider>();
		trigger.isTrigger = true;
		trigger.radius = 1.5f;
		point.Add<ExtractionPointScript>().openMark = Kit.Obj("/ExtractionPoint/mark");

		GameObject monitorObject = Kit.Obj("/MissionMonitor");
		MissionMonitor monitor = monitorObject.Add<MissionMonitor>();
		monitor.extractionPointObj = point;
		monitor.resultDialog = Kit.Get(Hud + "/RESULTDialog");
		monitor.missionFailedDialog = Kit.Get(Hud + "/FAILEDDialog");
		monitor.screenControls = Kit.Obj("/_GAME_STATE");
		monitor.missionDescrText = Kit.Text(Hud + "/missionDescription");
		Component rules = monitorObject.AddComponent(typeof(MissionMonitor).Assembly.GetType(rulesName));
		Fill(rules);
		// The tank squadron stands empty until its operators board.
		if (rules is C2_Mission_18_Rules squadron) squadron.panzer4TankA.tankOperators = squadron.panzer4TankB.tankOperators = 0;

		// The shooting range's bottles, on a shelf beside the way.
		if (rulesName == "Training_4_Rules")
			for (int i = 0; i < 4; i++) {
				GameObject bottle = Kit.Obj("/Bottles/bottle" + i).At(-3f + 2 * i, 1f, 8f);
				bottle.Add<Collider>().radius = 0.2f;
				bottle.Add<AudioSource>();
				bottle.Add<ObjectLifeScript>();
			}
		// The demon whose sightings these rules watch.
		if (rulesName == "C3_Mission_8_Rules" || rulesName == "C3_Mission_9_Rules" || rulesName == "C3_Mission_20_Rules")
			Mission.Beast<DemonAgentScript>("AI_Demon", OffTheWay());
	}

	/// <summary>The HUD's dialogs, panels and buttons of a mission.</summary>
	static void MissionDialogs()
	{
		Kit.Obj(Hud + "/topHUD").At(0, 0, 10);
		Scenes.LoadingScreen(Hud);

		GameObject pause = Kit.Get(Hud + "/topHUD/buttons_pause");
		GameObject pausePanel = Kit.Obj(Hud + "/pausePanel").At(5, 0, 10);
		GameObject play = Kit.Button(Hud + "/pausePanel/buttons_play").Tag("GameButton").At(0, 1f);
		foreach (GameObject button in new[] { pause, play }) {
			GamePausePlayButton script = button.Add<GamePausePlayButton>();
			script.uiButtonItem = button.GetComponent<tk2dUIItem>();
			script.topHud = Kit.Get(Hud + "/topHUD");
			script.pausePanel = pausePanel;
			script.gearsPanel = Kit.Get(Hud + "/gearsPanel");
		}
		Kit.Button(Hud + "/pausePanel/buttons_menu").Tag("GameButton").At(0, 0).Add<PauseMenuButtons>();
		Kit.Button(Hud + "/pausePanel/buttons_restart").Tag("GameButton").At(0, -1f).Add<PauseMenuButtons>();

		HudGameTimer timer = Kit.Obj(Hud + "/topHUD/clock").Add<HudGameTimer>();
		timer.timerText = Kit.Text(Hud + "/topHUD/clock/text");

		string result = Hud + "/RESULTDialog";
		MissionResultDialog resultDialog = Kit.Obj(result).At(0, 0, 5).Add<MissionResultDialog>();
		resultDialog.missionNumText = Kit.Text(result + "/missionNum");
		resultDialog.missionCompleteText = Kit.Text(result + "/missionComplete", "MISSION COMPLETE");
		resultDialog.rankLetterText = Kit.Text(result + "/rankLetter");
		resultDialog.timeBonusText = Kit.Text(result + "/timeBonus");
		resultDialog.lifeBonusText = Kit.Text(result + "/lifeBonus");
		resultDialog.noKillBonusText = Kit.Text(result + "/noKillBonus");
		resultDialog.stealthBonusText = Kit.Text(result + "/stealthBonus");
		resultDialog.totalTPtext = Kit.Text(result + "/totalTP");
		resultDialog.newRecordMusic = Kit.Clip("newRecord");
		Kit.Button(result + "/NextButton").Tag("GameButton").At(0, -1.5f).Add<NextMissionButton>();
		Kit.Get(result).Off();

		Kit.Obj(Hud + "/FAILEDDialog").At(0, 0, 5);
		Kit.Button(Hud + "/FAILEDDialog/RetryButton").Tag("GameButton").At(-1f, -1.5f);
		Kit.Button(Hud + "/FAILEDDialog/QuitButton").Tag("GameButton").At(1f, -1.5f);
		Kit.Get(Hud + "/FAILEDDialog").Off();

		ChapterCompleteDialog chapter = Kit.Obj("/ChapterCompleteDialog").At(0, -2000f, 0).Add<ChapterCompleteDialog>();
		chapter.bonusTPText = Kit.Text("/ChapterCompleteDialog/bonusTP");
		chapter.titleText = Kit.Text("/ChapterCompleteDialog/title", "CHAPTER COMPLETE");
		chapter.congratulationsText = Kit.Text("/ChapterCompleteDialog/congratulations");
		chapter.timeCompletedText = Kit.Text("/ChapterCompleteDialog/timeCompleted");
		Kit.Button("/ChapterCompleteDialog/NextButton").Tag("GameButton").At(0, -1.5f).Add<NextMissionButton>();

		Kit.Obj(Hud + "/ControlsHelp").At(0, 0, 4).Add<ControlsHelpScript>();
		Kit.Button(Hud + "/ControlsHelp/closeButton").Add<ButtonCloseControlsHelp>();
		// The finale's camera, off until its slow-motion shot turns it and its listener on.
		Kit.Obj("/End Camera").Add<Camera>().enabled = false;
		Kit.Obj("/End Camera").Add<AudioListener>().enabled = false;
	}

	/// <summary>
	/// Gives the rules' empty Inspector fields stand-in objects of their kind, far off the
	/// player's way: characters stand still and look nowhere until something wakes them.
	/// </summary>
	static void Fill(Component owner, int depth = 0)
	{
		if (depth > 2) return;
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue(owner) != null) continue;
			object value = StandIn(field.FieldType, owner.name + "_" + field.Name, field.Name, depth);
			if (value != null) field.SetValue(owner, value);
		}
	}

	/// <summary>A plane or truck on its own path of six nodes, standing at its start; a truck is parked (inactive) until the rules start it.</summary>
	static GameObject Vehicle(string path, Vector3 at, Type ai, int depth)
	{
		WhiteCat.Path route = Route(Kit.Obj("/" + path + "_path").At(at.x, at.y, at.z).Add<WhiteCat.Path>());
		GameObject vehicle = Kit.Obj("/" + path).At(at.x, at.y, at.z);
		vehicle.Add<Collider>().size = new Vector3(3, 2, 6);
		vehicle.Add<AudioSource>();
		vehicle.Add<Animator>();
		vehicle.Add<WhiteCat.PathDriver>().path = route;
		Mission.Marks(vehicle);
		PlaneAI driver = (PlaneAI)vehicle.AddComponent(ai);
		driver.showDebugTargetTrail = false;
		Fill(driver, depth + 1);
		if (driver is AI_Car) vehicle.Off();
		return vehicle;
	}

	/// <summary>A route of six nodes, 300 apart, straight ahead from where the path lies.</summary>
	static WhiteCat.Path Route(WhiteCat.Path path)
	{
		for (int i = 0; i < 6; i++) path.nodes.Add(new Vector3(0, 0, 300 * i));
		return path;
	}

	/// <summary>The next place for a stand-in, in a row far off the player's way.</summary>
	static Vector3 OffTheWay() { return new Vector3(100 + 6 * placed++, 0, 100); }

	static object StandIn(Type type, string path, string fieldName, int depth)
	{
		Vector3 at = OffTheWay();
		if (type == typeof(Material)) return new Material();
		if (type == typeof(AudioClip)) return Kit.Clip(fieldName);
		if (type == typeof(tk2dTextMesh)) return Kit.Text("/" + path);
		// The gambles' six look-alikes count as civilians until the rules name one of them the enemy.
		bool lookAlike = type == typeof(GameObject) && fieldName.StartsWith("enemy");
		if (type == typeof(AgentNavMeshScript) || type == typeof(LifeScript) || type == typeof(GunSelectionScript) || lookAlike) {
			string name = (fieldName.ToLower().Contains("civilian") || lookAlike ? "AI_Civilian_" : "AI_Enemy_") + fieldName;
			AgentNavMeshScript soldier = Mission.Soldier(name, at);
			soldier.noLooking = true;
			soldier.noAttacking = true;
			return lookAlike ? soldier.gameObject : (object)soldier.GetComponent(type);
		}
		if (type == typeof(GameObject) && (fieldName.StartsWith("techPoint") || fieldName.StartsWith("document"))) {
			CollectibleObject pickup = (CollectibleObject)StandIn(typeof(CollectibleObject), path, fieldName, depth);
			if (fieldName.StartsWith("techPoint")) pickup.objectName = fieldName.Substring(9) + " TP";
			return pickup.gameObject;
		}
		if (type == typeof(GameObject) && (fieldName.Contains("Truck") || fieldName.Contains("plane")))
			return Vehicle(path, at, fieldName.Contains("Truck") ? typeof(AI_Car) : typeof(PlaneAI), depth);
		if (type == typeof(GameObject)) return Kit.Obj("/" + path).At(at.x, at.y, at.z);
		if (type == typeof(Transform)) return Kit.Obj("/" + path).At(at.x, at.y, at.z).transform;
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) {
			GameObject go = Kit.Obj("/" + path).At(at.x, at.y, at.z);
			if (typeof(MonoBehaviour).IsAssignableFrom(type)) {
				go.Add<Collider>().isTrigger = true;
				go.Add<AudioSource>();
				go.Add<NavMeshAgent>();
			}
			Component component = go.GetComponent(type) ?? go.AddComponent(type);
			if (component is WhiteCat.Path route) Route(route);
			if (component is MonoBehaviour && !(component is WhiteCat.Path)) Fill(component, depth + 1);
			return component;
		}
		return null;
	}
}
