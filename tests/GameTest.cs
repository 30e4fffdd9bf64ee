using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with the example's levels and its own settings folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Runner.Reset();
		Application.persistentDataPath = dataDir;
		GameLevels.Register();
	}

	public void Dispose()
	{
		Runner.Reset();
		if (Directory.Exists(dataDir))
			Directory.Delete(dataDir, true);
	}

	/// <summary>
	/// A new process on the same machine: the engine starts again, the kept settings stay.
	/// </summary>
	protected static void Restart()
	{
		Runner.Reset();
		GameLevels.Register();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Host.Execute(c);
	}

	protected static void ToMenu()
	{
		Application.LoadLevel("00-Boot");
		Host.Wait(3f);
	}

	protected static void ToWorld(string button = "Play")
	{
		ToMenu();
		Do("click " + button, "wait 4");
	}

	/// <summary>
	/// Adds objects on top of what is loaded, the way a level loads them (Awake after the builder).
	/// </summary>
	protected static void AddScene(Action build)
	{
		Application.RegisterLevel("test scene", build);
		Application.LoadLevelAdditiveAsync("test scene");
		Runner.Frame();
	}

	protected static GameObject Obj(string name, float x = 0f, GameObject parent = null, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Moves an object and runs a frame, so the physics sees it there.
	/// </summary>
	protected static void Move(GameObject go, float x, float y = 0f, float z = 0f)
	{
		go.transform.position = new Vector3(x, y, z);
		Runner.Frame();
	}

	protected static GameObject Named(string name)
	{
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
			if (go.name == name)
				return go;
		return null;
	}

	protected static T Named<T>(string name) where T : Component
	{
		return Named(name).GetComponent<T>();
	}
}
