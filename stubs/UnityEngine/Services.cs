// Stand-in for Unity's static services: Time, PlayerPrefs, Input, Application, Debug, Screen,
// AudioListener, and the attributes the scripts carry. PlayerPrefs keep their values in memory and
// in a plain text file (the PLAYERPREFS environment variable, or playerprefs.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>A frame is 1/60 s of real time, scaled by timeScale.</summary>
		public static float deltaTime => timeScale / 60f;
		public static float timeScale = 1;
		public static float realtimeSinceStartup => World.realtime;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (File.Exists(Path()))
				foreach (string[] row in File.ReadAllLines(Path()).Select(l => l.Split('\t')).Where(r => r.Length == 3))
					values[row[1]] = row[0] == "i" ? int.Parse(row[2]) : (object)row[2];
			return values;
		}

		static string Path() => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		internal static void Clear() { values = new Dictionary<string, object>(); }

		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) { Values()[key] = value; }
		public static string GetString(string key, string defaultValue) => Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) { Values()[key] = value; }
		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static void Save()
		{
			File.WriteAllLines(Path(), Values().Select(p => (p.Value is int ? "i\t" : "s\t") + p.Key + "\t" + p.Value));
		}
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static Queue<Touch[]> queue = new Queue<Touch[]>();
		static Touch[] current = new Touch[0];

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static Touch[] touches => current;
		public static Touch GetTouch(int index) => current[index];

		internal static void NextFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
			current = queue.Count > 0 ? queue.Dequeue() : new Touch[0];
		}

		internal static void Reset()
		{
			pending.Clear();
			queue.Clear();
			NextFrame();
		}
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { World.pendingLoad = name; }
		public static int loadedLevel => World.level;
		public static string loadedLevelName => World.levelName;
		/// <summary>
		/// This only writes a log line. Unity opens the URL in a browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void Quit()
		{
			// Quit saves and logs, but the program keeps running, unlike a built Unity player,
			// which exits.
			PlayerPrefs.Save();
			Debug.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Logs.Add("" + message);
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
		/// <summary>
		/// The screen size is fixed at 1280 by 720 unless code assigns it, whereas Unity reports
		/// the real display.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class AudioListener { public static float volume = 1; }

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
