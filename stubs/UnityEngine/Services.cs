// Stand-in for the engine (UnityEngine): resources, preferences (in memory), the application, time, input and logging.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A TextAsset from Resources/<path>.xml or .txt beside the program, a texture for an existing Resources/<path>.png, else null.
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string extension in new[] { ".xml", ".txt" })
				if (type == typeof(TextAsset) && File.Exists(file + extension))
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + extension) };
			if (typeof(Texture).IsAssignableFrom(type) && File.Exists(file + ".png"))
				return new Texture2D { name = Path.GetFileName(path) };
			return null;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

		// The level loads at the end of the frame.
		public static void LoadLevel(string name) { Player.pendingLevel = name; }

		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// This is a fixed step, so a wait of 2 seconds is 20 frames. Unity's deltaTime varies from
		/// frame to frame.
		/// </summary>
		public static float deltaTime { get { return 0.1f; } }
		public static float timeSinceLevelLoad { get { return time - Player.levelLoadTime; } }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// Bottom-left origin, as the engine gives it.
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// An axis the host never set reads as 0. Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// This is fixed at 768. Unity gives the real window's height.
		/// </summary>
		public static int height { get { return 768; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
