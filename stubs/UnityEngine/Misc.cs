// Stands in for the Unity engine's static services: Time, Debug, Application, Screen, Input, Caching, GUI.
// What the game asks of the platform (URLs to open, quitting, GUI labels) is recorded for the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return EngineHost.FrameTime; } }
	}

	// Each log call writes one line to standard error, so standard output stays the host's.
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message)
		{
			lock (Console.Error) Console.Error.WriteLine(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application
	{
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get { return PlayerPrefs.Folder ?? Path.Combine(Path.GetTempPath(), "persistent"); } }
		public static void OpenURL(string url) { OpenedUrls.Add(url); }
		public static void Quit() { QuitRequested = true; }
	}

	// A portrait phone screen.
	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public enum KeyCode { Escape = 27 }

	// Answers what the host says is held.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		public static void SetKey(KeyCode key, bool held) { if (held) s_Held.Add(key); else s_Held.Remove(key); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
	}

	// The asset-bundle download cache: nothing is downloaded into it here; cleaning is counted for the host.
	public static class Caching
	{
		public static int CleanCount;
		public static bool CleanCache() { CleanCount++; return true; }
	}

	public static class GUI
	{
		// Texts drawn with Label during the last OnGUI pass.
		public static readonly List<string> Labels = new List<string>();
		public static void Label(Rect position, string text) { Labels.Add(text); }
	}
}
