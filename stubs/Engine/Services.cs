// Stand-in for the Unity engine (headless, nothing drawn): time, input, logs, saved prefs, screen and GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>Frame time.</summary>
	public static class Time
	{
		/// <summary>The last frame's length.</summary>
		public static float deltaTime { get { return Host.FrameTime; } }
		/// <summary>The smoothed frame length.</summary>
		public static float smoothDeltaTime { get { return Host.FrameTime; } }
	}

	/// <summary>Keys the game reads.</summary>
	public enum KeyCode { None, Space }

	/// <summary>Phase of a touch.</summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>A finger on the screen.</summary>
	public struct Touch
	{
		/// <summary>Its phase.</summary>
		public TouchPhase phase;
	}

	/// <summary>Input of this frame, as the host set it.</summary>
	public static class Input
	{
		internal static bool s_MouseDown;
		/// <summary>Whether the button went down this frame.</summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		/// <summary>Whether the key went down this frame (the host has no keyboard).</summary>
		public static bool GetKeyDown(KeyCode key) { return false; }
		/// <summary>Fingers on the screen (none here).</summary>
		public static int touchCount { get { return 0; } }
		/// <summary>The touches.</summary>
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	/// <summary>The engine's log: each line is shown by the host.</summary>
	public static class Debug
	{
		/// <summary>True in a development build.</summary>
		public static bool isDebugBuild = true;
		public static void Log(object message) { Host.Print("log " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.Print("warning " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Host.Print("error " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void Break() { Host.Print("break"); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
	}

	/// <summary>Saved settings, kept in the file Host.PrefsPath names.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, string>();
				if (Host.PrefsPath != null && File.Exists(Host.PrefsPath))
					foreach (string line in File.ReadAllLines(Host.PrefsPath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_Values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return s_Values;
			}
		}

		internal static void Reload() { s_Values = null; }

		public static float GetFloat(string key, float defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }

		/// <summary>Writes the file.</summary>
		public static void Save()
		{
			if (Host.PrefsPath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(Host.PrefsPath, lines);
		}
	}

	/// <summary>The application.</summary>
	public static class Application
	{
		/// <summary>Opens a page (the host shows it).</summary>
		public static void OpenURL(string url) { Host.Print("url " + url); }
	}

	/// <summary>The screen size in pixels.</summary>
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>Immediate-mode GUI: drawn texts are kept, a host click presses a button.</summary>
	public static class GUI
	{
		/// <summary>Draws a button; true when the host clicked its text.</summary>
		public static bool Button(Rect position, string text) { return Host.GuiButton(text); }
		/// <summary>Draws a box.</summary>
		public static void Box(Rect position, string text) { Host.Drawn.Add(text); }
	}

	/// <summary>Fog settings.</summary>
	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
	}

	/// <summary>Languages.</summary>
	public enum SystemLanguage { Japanese, English }
}
