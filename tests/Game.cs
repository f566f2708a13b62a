using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the start program in this process, as a player types at it; Restart runs it anew on the same PlayerPrefs file.
static class Game
{
	/// <summary>
	/// Every test drives one shared static engine and its settings, so parallel runs are turned
	/// off. The prefs file is named by process id and deleted on first use, so each run starts with
	/// nothing saved.
	/// </summary>
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "shootout-tests-" + Environment.ProcessId + ".txt");

	static Game()
	{
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		Levels.Register();
	}

	/// <summary>
	/// Resets the menu, player setup and key bindings that an earlier test may have changed.
	/// </summary>
	public static void Start(string level)
	{
		Engine.quit = false;
		GlobalJunk.currentMenu = "pressstart";
		GlobalJunk.useDefaultPlayerSetup = true;
		Kinput.RestoreDefaults();
		Program.Start(level);
	}

	// Runs the commands, one a line, and returns what they print.
	public static string Play(string commands)
	{
		var output = new StringBuilder();
		foreach (string line in commands.Split('\n')) output.Append(Program.Run(line));
		// Copied and cleared before asserting, so one failure's exceptions don't fail the next
		// Play too.
		string[] exceptions = Engine.exceptions.ToArray();
		Engine.exceptions.Clear();
		Assert.Empty(exceptions);
		return output.ToString();
	}

	// The line of the screen that shows this text.
	public static string Row(string screen, string text) => screen.Split('\n').First(l => l.Contains(text));

	// Moves the mouse onto the clickable thing that shows this text, and clicks.
	public static string Click(string text)
	{
		string screen = Play("show");
		Assert.Contains(text, screen);
		// Takes the first "<x,y>" after the text, the screen position printed with that control.
		Match m = Regex.Match(screen.Substring(screen.IndexOf(text)), @"<(\d+),(\d+)>");
		return Play("mouse " + m.Groups[1] + " " + m.Groups[2] + "\nwait 2\nkey mouse 0\nwait 30\nshow");
	}

	// Quits and starts the program again, as a separate process, and returns what the commands print.
	public static string Restart(string commands, string level = "MenuScene")
	{
		var start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\" " + level)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["UNITY_PLAYERPREFS"] = prefs;
		using Process p = Process.Start(start);
		p.StandardInput.Write(commands + "\n");
		// Closing input lets the child see the end of the commands, so ReadToEnd can return.
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output;
	}

	// Plugs in a pad named "Xbox Pad" and maps it through the gamepad setup screen; returns the screens it went through.
	public static string MapPad()
	{
		Input.PlugJoysticks("Xbox Pad");
		return Remap(1, "SET MAPPING", 0, 1, 2, 3, 4, 5, 7, 6);
	}

	// On the gamepad setup screen, clicks the pad with this number and the item named, presses these of its buttons and pushes its stick up and down.
	public static string Remap(int pad, string item, params int[] buttons)
	{
		Start("GamepadSetup");
		Match at = Regex.Matches(Play("show"), @"GAMEPAD <(\d+),(\d+)>")[pad - 1];
		string screens = Play("mouse " + at.Groups[1] + " " + at.Groups[2] + "\nwait 2\nkey mouse 0\nwait 30\nshow");
		// A pad mapped earlier is reset first, so SET MAPPING starts from no mapping data.
		if (item == "SET MAPPING" && screens.Contains("RESET MAPPING")) screens += Click("RESET MAPPING");
		screens += Click(item);
		foreach (int button in buttons) screens += Play("key joystick " + pad + " button " + button + "\nwait 12\nshow");
		// Each stick push is released after 2 frames, and the waits let the next prompt come up.
		screens += Play("wait 30\naxis Joy" + pad + " Axis 1 -1\nwait 2\naxis Joy" + pad + " Axis 1 0\nwait 32\nshow");
		screens += Play("axis Joy" + pad + " Axis 2 -1\nwait 2\naxis Joy" + pad + " Axis 2 0\nwait 30\nshow");
		return screens;
	}
}
