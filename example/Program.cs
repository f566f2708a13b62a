// The start program: does the host's part for the game's scripts. It builds the levels the game loads,
// loads the first one (or the one named on the command line) and runs frames, taking typed commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Levels.Register();
		string level = args.Length > 0 ? args[0] : "MenuScene";
		if (!Levels.names.Contains(level))
		{
			Console.Error.WriteLine("unknown level: " + level + " (levels: " + string.Join(", ", Levels.names) + ")");
			return 1;
		}
		Start(level);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string output = Run(line);
			if (output != "") Console.Write(output);
		}
		if (!Engine.quit) Engine.Quit();
		return 0;
	}

	// Loads a level and lets it settle for a few frames, as it would while the window opens.
	public static void Start(string level)
	{
		Engine.LoadLevel(level);
		for (int i = 0; i < 5; i++) Engine.Frame();
	}

	// Runs one command: at least one frame, and returns what it prints.
	public static string Run(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		try
		{
			switch (command)
			{
				case "":
					return "";
				case "key":
					Input.SetKey(rest, true);
					Engine.Frame();
					Input.SetKey(rest, false);
					break;
				case "hold":
				case "release":
					Input.SetKey(rest, command == "hold");
					break;
				case "axis":
					int last = rest.LastIndexOf(' ');
					Input.SetAxis(rest.Substring(0, last), float.Parse(rest.Substring(last + 1), CultureInfo.InvariantCulture));
					break;
				case "mouse":
					string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Input.MoveMouse(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					break;
				case "pads":
					Input.PlugJoysticks(rest == "" ? new string[0] : rest.Split(';'));
					break;
				case "wait":
					int frames = int.Parse(rest);
					for (int i = 1; i < frames && !Engine.quit; i++) Engine.Frame();
					break;
				case "gui":
					GUILayout.Click(rest);
					break;
				case "show":
					Engine.Frame();
					return Engine.Screen();
				case "quit":
					Engine.Frame();
					Engine.Quit();
					return "";
				default:
					return "unknown command: " + command + " (key, hold, release, axis, mouse, pads, wait, gui, show, quit)\n";
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			return "bad command: " + line + " (" + e.Message + ")\n";
		}
		Engine.Frame();
		return "";
	}
}
