using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the start program in this process, as a player types at it.
static class Game
{
	static Game()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "shootout-tests-" + Environment.ProcessId + ".txt");
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		Levels.Register();
	}

	public static void Start(string level)
	{
		Engine.quit = false;
		Program.Start(level);
	}

	// Runs the commands, one a line, and returns what they print.
	public static string Play(string commands)
	{
		var output = new StringBuilder();
		foreach (string line in commands.Split('\n')) output.Append(Program.Run(line));
		return output.ToString();
	}
}
