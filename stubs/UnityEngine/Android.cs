// Stand-in for the Unity 4 engine's bridge to Android's Java classes (a device, not rebuilt): each
// object is named by the path of calls that reached it, and the calls it gets are kept in Calls.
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

		public void Call(string methodName, params object[] args)
		{
			Calls.Add(path + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, false) { }
	}
}
