// Starts the game from its boot level and plays the typed commands, one a line, from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameLevels.Register();
		Application.LoadLevel("00-Boot");

		string line;
		while (!Runner.quitRequested && (line = Console.ReadLine()) != null)
		{
			Host.Execute(line);
		}
	}
}
