// Stand-in for the game engine's UnityEngine API (console, simulated time): Time, Debug, Screen, Input, PlayerPrefs, Resources, GUI, Gizmos, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		// Unscaled: audio and films play on it, and the host counts its waits in it.
		public static float realtimeSinceStartup { get; internal set; }
		// Scales time and deltaTime; at 0, FixedUpdate and physics stop, Update and audio go on.
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("[warning] " + Text(message)); }
		public static void LogError(object message) { Console.WriteLine("[error] " + Text(message)); }

		static string Text(object message)
		{
			if (message is Object o && !o)
				return "null";
			return message == null ? "Null" : message.ToString();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, unlike Unity, which reports the size of the actual screen or
		/// window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
	}

	public static class Input
	{
		internal static Dictionary<string, int> presses = new Dictionary<string, int>();

		// Host side: GetButtonUp(name) is true during the next frame only.
		public static void PressButton(string name)
		{
			presses[name] = Time.frameCount;
		}

		public static bool GetButtonUp(string buttonName)
		{
			// Any button name is accepted, and one never pressed gives false, unlike Unity, which
			// throws for a button not set up in its input settings.
			return presses.TryGetValue(buttonName, out int f) && Time.frameCount == f + 1;
		}
	}

	// Kept as JSON in persistentDataPath/PlayerPrefs.json, written on every Set and on Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string loadedFrom;

		/// <summary>
		/// Prefs live in one JSON file under persistentDataPath and are written on every Set,
		/// unlike Unity, which keeps them in a platform store such as the registry on Windows and
		/// writes them to disk on Save or quit.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Data
		{
			get
			{
				string path = FilePath;
				if (data == null || loadedFrom != path)
				{
					data = new Dictionary<string, object>();
					loadedFrom = path;
					if (File.Exists(path))
						foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
							data[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
								: p.Value.TryGetInt32(out int i) ? i : (object)(float)p.Value.GetDouble();
				}
				return data;
			}
		}

		static void Set(string key, object value)
		{
			Data[key] = value;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			Data.TryGetValue(key, out object v);
			return v is int i ? i : v is float f ? (int)f : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			Data.TryGetValue(key, out object v);
			return v is float f ? f : v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			Data.TryGetValue(key, out object v);
			return v as string ?? defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host side: a GameObject registered here becomes a prefab (out of the scene, never found or ticked).
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject g)
			{
				bool was = g.activeInHierarchy;
				MarkPrefab(g);
				Runner.ActiveChanged(g, was);
			}
			assets[path] = asset;
		}

		static void MarkPrefab(GameObject g)
		{
			g.prefab = true;
			foreach (Transform t in g.tr.children)
				MarkPrefab(t.gameObject);
		}

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out Object o) ? o : null;
		}
	}

	// Records the label texts drawn this frame; prints a text when it was not drawn the frame before.
	public static class GUI
	{
		public static GUISkin skin;
		public static List<string> labels = new List<string>();
		static HashSet<string> before = new HashSet<string>();

		public static void Label(Rect position, string text) { Record(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
		public static void Label(Rect position, string text, string style) { Record(text); }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		static void Record(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			if (!before.Contains(text) && !labels.Contains(text))
				Console.WriteLine("[gui] " + text);
			labels.Add(text);
		}

		internal static void BeginFrame()
		{
			before = new HashSet<string>(labels);
			labels.Clear();
		}

		internal static void Reset()
		{
			skin = null;
			labels.Clear();
			before.Clear();
		}
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyle
	{
		public string name = "";
	}

	// Editor-only drawing: nothing happens.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type[] types;

		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
	}
}
