// Stand-in for Unity's Application, Debug, Gizmos, Resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	#region Application
	public static class Application
	{
		public static bool HasQuit;

		/// <summary>
		/// Always Android here, whatever the host, where Unity reports the platform the player runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL(string url) { Debug.Log("opens URL " + url); }

		public static void Quit()
		{
			Engine.Broadcast(Engine.OnApplicationQuit, false);
			HasQuit = true;
			Debug.Log("quits");
		}
	}
	#endregion

	#region Debug
	public static class Debug
	{
		public static List<string> Lines = new List<string>();

		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Lines.Add(line);
			Console.WriteLine(line);
		}

		public static void LogWarning(object message) { Log(message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
	#endregion

	#region Resources
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { assets[path] = asset; }

		/// <summary>
		/// Finds only assets put in with Register, which Unity's Resources lacks; an unknown path
		/// gives null, as in Unity.
		/// </summary>
		public static T Load<T>(string path) where T : Object { return assets.TryGetValue(path, out Object a) ? a as T : null; }
	}
	#endregion

	#region PlayerPrefs
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string file;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static void Save()
		{
			if (file == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in prefs)
				lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		public static void Load(string path)
		{
			file = path;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i > 0)
					prefs[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}

		internal static void Clear()
		{
			prefs.Clear();
			file = null;
		}
	}
	#endregion
}
