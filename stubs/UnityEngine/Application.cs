// Stand-in for the game engine's UnityEngine API (console, simulated time): Application (levels built by host-registered builders, quit, data path) and AsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static string dataPath;

		public static string loadedLevelName { get; internal set; } = "";

		// Host side: the builder makes the level's objects (there are no scene files).
		public static void RegisterLevel(string name, Action builder)
		{
			levels[name] = builder;
		}

		public static void LoadLevel(string name)
		{
			Request(name, false);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Request(levelName, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return Request(levelName, true);
		}

		// The load happens at the end of the current frame.
		static AsyncOperation Request(string name, bool additive)
		{
			if (name == null || !levels.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return null;
			}
			AsyncOperation op = new AsyncOperation { level = name, additive = additive };
			Runner.pendingLoads.Add(op);
			return op;
		}

		public static void Quit()
		{
			foreach (Component c in Runner.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.go.activeInHierarchy)
					Runner.Call(mb, "OnApplicationQuit");
			Console.WriteLine("[quit]");
			Runner.quitRequested = true;
		}

		// Default: env GAME_DATA_DIR, else ~/.local/share/game-scripts. PlayerPrefs reload when it changes.
		public static string persistentDataPath
		{
			get { return dataPath ??= Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string env && env != "" ? env
				: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-scripts"); }
			set { dataPath = value; }
		}
	}

	public class AsyncOperation
	{
		internal string level;
		internal bool additive;

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
