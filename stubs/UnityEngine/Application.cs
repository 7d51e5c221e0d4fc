// Plain stand-in for Unity's engine API: Time, Application, Screen, PlayerPrefs, Debug and Random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static float s_Time;
		internal static float s_DeltaTime = Engine.Step;
		internal static float s_Realtime;
		internal static float s_LevelLoadTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float realtimeSinceStartup { get { return s_Realtime; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		internal static void Reset()
		{
			s_Time = 0f;
			s_DeltaTime = Engine.Step;
			s_Realtime = 0f;
			s_LevelLoadTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public sealed class Application
	{
		internal static string s_LoadedLevelName = "";
		internal static int s_LoadedLevel;

		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		// The folder exists, as on a device.
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(EngineHost.PersistentDataPath);
				return EngineHost.PersistentDataPath;
			}
		}

		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
		}

		// Inside a frame the load waits for the end of the frame; outside one it happens at once.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		// Nothing is opened here; the address is written to the log.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// The host reads EngineHost.QuitRequested and stops.
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			Engine.SendToAll("OnApplicationQuit");
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class Screen
	{
		internal static int s_Width = 1024;
		internal static int s_Height = 768;
		internal static float s_Dpi = 96f;
		static bool s_FullScreen;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return s_Dpi; } }
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static bool fullScreen
		{
			get { return s_FullScreen; }
			set { s_FullScreen = value; }
		}

		// The screen's own size (what Screen.SetResolution last set).
		public static Resolution currentResolution
		{
			get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; }
		}

		public static Resolution[] resolutions
		{
			get
			{
				int[,] sizes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 800 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 } };
				Resolution[] list = new Resolution[sizes.GetLength(0)];
				for (int i = 0; i < list.Length; i++)
					list[i] = new Resolution { width = sizes[i, 0], height = sizes[i, 1], refreshRate = 60 };
				return list;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			s_FullScreen = fullscreen;
		}

		internal static void Reset()
		{
			s_Width = 1024;
			s_Height = 768;
			s_Dpi = 96f;
			s_FullScreen = false;
			showCursor = true;
			lockCursor = false;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	// Keeps values in memory; Save writes them to PlayerPrefs.txt in persistentDataPath, read back on first use.
	public sealed class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> s_Values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = Load();
				return s_Values;
			}
		}

		internal static void Drop() { s_Values = null; }

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		// One line a key: type (i, f or s), key and value, tab-separated, with \\ \t \n \r escaped.
		static Dictionary<string, object> Load()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return values;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				if (parts[0] == "i")
					values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "f")
					values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else
					values[key] = value;
			}
			return values;
		}

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, text.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					result.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
				{
					result.Append(s[i]);
				}
			}
			return result.ToString();
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
	}

	// Each call writes one line to standard output.
	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		// One line: the exception and where it was thrown.
		public static void LogException(Exception exception)
		{
			string trace = exception.StackTrace ?? "";
			int end = trace.IndexOf('\n');
			string where = (end >= 0 ? trace.Substring(0, end) : trace).Trim();
			Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + where);
		}
	}

	// Wraps System.Random; setting seed starts a new sequence.
	public sealed class Random
	{
		static System.Random s_Random = new System.Random();
		static int s_Seed;

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Random = new System.Random(value);
			}
		}

		public static float value { get { return Range(0f, 1f); } }

		// The upper bound is left out for ints...
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

		// ...and kept for floats.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(s_Random.Next(0, 16777217) / 16777216.0);
		}
	}
}
