using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the app afresh: an empty data folder and a reset engine.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Restart();
		GooglePlayGames.PlayGamesPlatform.Cloud.Clear();
		Scenes.Register();
	}

	/// <summary>The game's static fields as a fresh start has them.</summary>
	static readonly List<(FieldInfo field, object value)> pristine = typeof(GameDataScript).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object value)
	{
		if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
		if (value != null && value.GetType().Assembly == typeof(GameDataScript).Assembly && value.GetType().IsClass)
			return Activator.CreateInstance(value.GetType(), true);
		return value;
	}

	/// <summary>The app is killed and started again: what was not saved is lost.</summary>
	protected static void Restart()
	{
		Engine.Reset();
		ResetStatics();
	}

	/// <summary>The player quits the app and starts it again.</summary>
	protected static void QuitAndRestart()
	{
		Engine.Quit();
		ResetStatics();
	}

	static void ResetStatics()
	{
		foreach (var (field, value) in pristine) field.SetValue(null, Copy(value));
	}

	/// <summary>Loads a mission as the loading screen does, and runs its first frames.</summary>
	protected static MissionMonitor PlayMission(string chapter, string mission)
	{
		GameDataScript.selectedChapterString = chapter;
		GameDataScript.selectedMissionString = mission;
		GameDataScript.loadMission();
		Engine.Step(2);
		return GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
	}

	/// <summary>A field of a mission: its HUD, controls and music, and the player where given, as the scene holds him.</summary>
	protected static GameObject PlayerOnField(string chapter, string mission, Vector3 playerAt, Action<GameObject> asHeld = null)
	{
		GameDataScript.selectedChapterString = chapter;
		GameDataScript.selectedMissionString = mission;
		KeyControls.isHardwareKeysEnabled = true;
		GameObject player = null;
		Engine.Build(() => {
			Kit.NewScene();
			Mission.MissionHud();
			Mission.GameState();
			Mission.Music();
			player = Mission.Player(playerAt);
			asHeld?.Invoke(player);
		});
		Engine.Step();
		return player;
	}

	/// <summary>Opens the loadout screen for Mission 1, as from the menus with their music, and waits for its panes.</summary>
	protected static void OpenLoadout()
	{
		GameDataScript.selectedChapterString = "Chapter1";
		GameDataScript.selectedMissionString = "Mission_1";
		Engine.Build(Scenes.MenuMusic);
		Engine.LoadScene("CharacterScene");
		Seconds(2.5f);
	}

	/// <summary>Runs frames for the given seconds of game time.</summary>
	protected static void Seconds(float seconds) { Engine.Step((int)Math.Ceiling(seconds / Engine.FixedStep)); }

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
	}
}
