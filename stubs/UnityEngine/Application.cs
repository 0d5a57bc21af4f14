// Stand-in for the Unity 4 engine: Application, Time, Screen, PlayerPrefs, Debug and the waits a
// coroutine yields. PlayerPrefs and persistentDataPath live in the folder named by the environment
// variable GAME_DATA_DIR (by default a folder under the user's local data).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always false here, unlike Unity, where it is true when the game runs in the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Setting this changes nothing in the stub, because Engine.Step always runs frames of 0.02
		/// s times Time.timeScale.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>URLs the game asked the device to open, latest last.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>
		/// The load finishes at the end of the current frame, and isDone is set then, while Unity
		/// loads in the background and can take several frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLevel = name;
			return Engine.pendingOperation = new AsyncOperation();
		}

		/// <summary>
		/// The URL is only recorded and logged, whereas Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}
	}

	public class YieldInstruction { }
	public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		/// <summary>
		/// Gives the screen size here, while Unity gives the display's own resolution.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		/// <summary>
		/// The fullscreen argument is ignored.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

	public static class Debug
	{
		/// <summary>
		/// Always false, unlike Unity, where it is true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		/// <summary>Kept in Engine.Errors; the console shows the first line of each distinct error once.</summary>
		public static void LogError(object message)
		{
			string line = (message + "").Split('\n')[0];
			if (!Engine.Errors.Exists(e => e.StartsWith(line))) Console.WriteLine("Error: " + line);
			Engine.Errors.Add(message + "");
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
	}

	public static class PlayerPrefs
	{
		// Each key keeps its type: saved as { key: [type, value] } with invariant formatting.
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
						values[pair.Key] = pair.Value[0] == "int" ? int.Parse(pair.Value[1], CultureInfo.InvariantCulture)
							: pair.Value[0] == "float" ? float.Parse(pair.Value[1], CultureInfo.InvariantCulture) : (object)pair.Value[1];
				return values;
			}
		}

		internal static void Forget() { values = null; }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void Save()
		{
			var saved = new Dictionary<string, string[]>();
			foreach (var pair in Values)
				saved[pair.Key] = new[] { pair.Value is int ? "int" : pair.Value is float ? "float" : "string",
					Convert.ToString(pair.Value, CultureInfo.InvariantCulture) };
			File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11
	}
}

// The scripts import this namespace and use no type from it.
namespace UnityEngine.UI { class Unused { } }
