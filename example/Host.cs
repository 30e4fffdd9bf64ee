// The host's typed commands: what the player's keyboard, mouse and the engine's interact manager do.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	static int toysReturned;

	/// <summary>
	/// Runs one command line, then a frame; an unknown command or name is reported and the game goes on.
	/// </summary>
	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;

		Console.WriteLine("> " + line.Trim());
		string arg = string.Join(" ", words, 1, words.Length - 1);

		switch (words[0])
		{
			case "wait":
				Wait(Number(arg));
				break;
			case "press":
				Input.PressButton(arg);
				break;
			case "click":
				GameObject clicked = Named(arg);
				if (clicked)
					clicked.SendMessage("OnClick");
				break;
			case "move":
				if (words.Length == 4 && PlayerManagerMk2.Instance)
					PlayerManagerMk2.Instance.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				else
					Console.WriteLine("[host] move needs X Y Z and a player");
				break;
			case "look":
				GameObject seen = Named(arg);
				CameraTargetingControl eye = PlayerManagerMk2.Instance ? PlayerManagerMk2.Instance.GetComponentInChildren<CameraTargetingControl>() : null;
				if (seen && eye)
					eye.transform.rotation = Quaternion.LookRotation(seen.transform.position - eye.transform.position);
				break;
			case "interact":
				GameObject target = Named(arg);
				// The kit interacts with what its ray hits, so only through an enabled collider.
				vp_Interactable thing = target && target.collider && target.collider.enabled ? target.GetComponent<vp_Interactable>() : null;
				if (thing && thing.enabled && PlayerManagerMk2.Instance)
					Console.WriteLine("[interact] " + arg + (thing.TryInteract(PlayerManagerMk2.Instance.GetComponent<vp_FPPlayerEventHandler>()) ? "" : " (nothing happens)"));
				else if (target)
					Console.WriteLine("[host] nothing to interact with on " + arg);
				break;
			default:
				Console.WriteLine("[host] unknown command: " + words[0]);
				return;
		}

		// Whatever the player does takes a frame.
		if (words[0] != "wait")
			Wait(Runner.step);
	}

	/// <summary>
	/// Runs frames for that many seconds (real ones, so a paused game waits too), telling when a toy is counted.
	/// </summary>
	public static void Wait(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end - 0.0001f && !Runner.quitRequested)
		{
			Runner.Frame();
			int returned = GameStateManager.Instance ? GameStateManager.Instance.totalToysReturned : 0;
			if (returned != toysReturned)
			{
				toysReturned = returned;
				Console.WriteLine("[game] toys returned: " + returned + " of " + GameStateManager.Instance.totalToysToReturn);
			}
		}
	}

	static GameObject Named(string name)
	{
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (go.name == name)
				return go;
		}

		Console.WriteLine("[host] no active object named " + name);
		return null;
	}

	static float Number(string s)
	{
		float f;
		if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			Console.WriteLine("[host] not a number: " + s);
		return f;
	}
}
