// Stand-in for the Unity 4 engine's bridge to Android's Java classes (a device, not rebuilt): each
// object is named by the path of calls that reached it, and the calls it gets are kept in Calls.
// As on Android, a window's views take calls only on the UI thread, that is within a runnable
// handed to runOnUiThread.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Every call made on a device object, as "path.method(args)".</summary>
		public static readonly List<string> Calls = new List<string>();
		internal readonly string path;

		internal AndroidJavaObject(string path, bool unused) { this.path = path; }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(path + "." + fieldName, false);
		}

		public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(path + "." + methodName + "()", false);
		}

		static bool onUiThread;

		public void Call(string methodName, params object[] args)
		{
			if (path.Contains("getDecorView()") && !onUiThread)
				throw new AndroidJavaException("CalledFromWrongThreadException: only the UI thread may touch its views");
			Calls.Add(path + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "runOnUiThread") {
				onUiThread = true;
				try { ((AndroidJavaRunnable)args[0])(); } finally { onUiThread = false; }
			}
		}

		public void Dispose() { }
	}

	public delegate void AndroidJavaRunnable();

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, false) { }
	}
}
