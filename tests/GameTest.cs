using System;
using System.IO;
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
		Engine.Reset();
		GooglePlayGames.PlayGamesPlatform.Cloud.Clear();
	}

	/// <summary>Quits and starts the app again: what was not saved is lost.</summary>
	protected static void Restart() { Engine.Reset(); }

	/// <summary>Runs frames for the given seconds of game time.</summary>
	protected static void Seconds(float seconds) { Engine.Step((int)Math.Ceiling(seconds / Engine.FixedStep)); }

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
	}
}
