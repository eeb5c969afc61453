// Plain stand-in for Unity 4's static services (Time, Screen, Input, Application, Resources, PlayerPrefs, settings):
// time advances only through Host's frames, input is state the host sets, prefs live in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, S, UpArrow, DownArrow, Escape }

	public struct Touch
	{
		public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Time
	{
		internal static float levelLoadTime;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale { get; set; }
		internal static int frameCount { get; set; }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<int> mouseButtons = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key) || keysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseButtons.Contains(button) || mouseButtonsDown.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name); }
		/// <summary>
		/// Records the address and writes it to the console instead of opening it in a browser as
		/// Unity does.
		/// </summary>
		public static void OpenURL(string url) { Host.openedURL = url; Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class QualitySettings
	{
		internal static int level = 3;
		/// <summary>
		/// applyExpensiveChanges is ignored and only the stored index changes; Unity applies the
		/// level's settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
