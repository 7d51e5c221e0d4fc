// The host's driver for this engine stand-in (used by the start program and the tests); not Unity API.
using System;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "Larry", "persistentData");
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Set by Application.Quit.
		public static bool QuitRequested { get; set; }

		// Drops every object (each old one then equals null), the scene builders, time, input, screen,
		// the in-memory PlayerPrefs (read again from the file on next use) and the loaded level name.
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			PlayerPrefs.Drop();
			Resources.Reset();
			AudioListener.Reset();
			Application.s_LoadedLevelName = "";
			Application.s_LoadedLevel = 0;
			QuitRequested = false;
		}

		// Application.LoadLevel(name) runs the builder as Build does.
		public static void RegisterScene(string name, Action build)
		{
			Engine.SceneIndex(name);
			Engine.SceneBuilders[name] = build;
		}

		// Objects made inside get Awake/OnEnable only after build returns, as a scene's objects do.
		public static void Build(Action build) { Engine.Build(build); }

		// A prefab asset: it and whatever is parented under it get no messages and are not found; Instantiate copies it into the scene.
		// Parent a child under the prefab before adding its components, or build it all inside Build.
		public static GameObject CreatePrefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.m_PrefabAsset = true;
			return prefab;
		}

		// One frame of 1/30 s (times timeScale for Time.deltaTime and Time.time).
		public static void Frame() { Engine.Frame(); }

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Engine.Frame();
		}

		// Frames until that much real time has passed.
		public static void RunSeconds(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / Engine.Step - 1E-04));
		}

		public static void SetMouse(Vector3 position, bool leftButtonDown) { Input.SetMouse(position, leftButtonDown); }

		public static void SetClipLength(AudioClip clip, float seconds) { clip.m_Length = seconds; }
		public static void SetScreenDpi(float dpi) { Screen.s_Dpi = dpi; }
	}
}
