/*
 * Drives the whole program through Game by typing keys, pad buttons, axes and mouse moves, then
 * reads the printed screens. Pad mappings and key bindings are checked in PlayerPrefs. Through
 * Game.Restart they are also checked in a second process that reads the same prefs file.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class InputTests
{
	[Fact]
	public void GamepadSetupWithoutPadsSaysSoAndEscapeGoesBack()
	{
		// With no names plugged in, the setup screen has no pad to list.
		Input.PlugJoysticks();
		Game.Start("GamepadSetup");
		Assert.Contains("No gamepads detected", Game.Play("show"));
		Assert.Contains("== MenuScene", Game.Play("key escape\nshow"));
	}

	[Fact]
	public void SetMappingListensThroughEachButtonAndAxisAndTheMapReloadsAfterARestartUntilReset()
	{
		string screens = Game.MapPad();
		Assert.Contains("There is no mapping data for this gamepad.", screens);
		Assert.Contains("PRESS B", screens);
		Assert.Contains("PRESS BACK", screens);
		Assert.Contains("PUSH STICK-L UP", screens);
		Assert.Contains("There is custom mapping data for this gamepad.", Game.Play("show"));

		Game.Start("GamepadSetup");
		// The restarted process clicks the screen spot this screen shows for the first pad.
		string pad = Regex.Match(Game.Play("show"), @"GAMEPAD <(\d+),(\d+)>").Result("$1 $2");
		// Gives one step down: the stick is pushed for two frames, then released.
		string down = "axis Joy1 Axis 2 1\nwait 2\naxis Joy1 Axis 2 0\nwait 2\n";
		string restarted = Game.Restart("pads Xbox Pad\nkey joystick 1 button 7\nwait 30\n" + down + "show\n" + down + down
			+ "key joystick 1 button 0\nwait 30\n" + string.Concat(Enumerable.Repeat(down, 9)) + "key joystick 1 button 0\nwait 5\nmouse " + pad + "\nwait 2\nkey mouse 0\nwait 5\nshow");
		Assert.Contains("=>   RULES", restarted);
		Assert.Contains("There is custom mapping data for this gamepad.", restarted);

		Game.Click("GAMEPAD");
		Assert.Contains("There is no mapping data for this gamepad.", Game.Click("RESET MAPPING"));
		Assert.Equal(0, GinputMapper.CheckPadType("XBOX PAD"));
	}

	[Fact]
	public void EditMappingOfTheSecondOfTwoPadsChangesThatPadsMapOnly()
	{
		Input.PlugJoysticks("Gen Pad", "Other Pad");
		Game.Remap(1, "SET MAPPING", 0, 1, 2, 3, 4, 5, 7, 6);
		Game.Remap(2, "SET MAPPING", 0, 1, 2, 3, 4, 5, 7, 6);
		// Splitting at the second pad's name leaves the data before it in part 0, and editing pad
		// 2 must leave that part unchanged.
		string[] before = PlayerPrefs.GetString("GinputCustomMapping").Split("OTHER PAD");
		Game.Remap(2, "EDIT MAPPING");
		// Buttons 1 and 0 come in swapped order compared with the first mapping, which is the
		// change the asserts look for in the A entry.
		foreach (int button in new[] { 1, 0, 2, 3, 4, 5, 7, 6 }) Game.Play("key joystick 2 button " + button + "\nwait 12");
		Game.Play("wait 30\naxis Joy2 Axis 2 -0.1\naxis Joy2 Axis 1 1\nwait 2\naxis Joy2 Axis 1 0\naxis Joy2 Axis 2 0\nwait 32");
		Game.Play("axis Joy2 Axis 2 -1\nwait 2\naxis Joy2 Axis 2 0\nwait 30");
		string[] after = PlayerPrefs.GetString("GinputCustomMapping").Split("OTHER PAD");
		Assert.Equal(before[0], after[0]);
		Assert.Contains("4,0,0,0,A", before[1]);
		Assert.Contains("4,1,0,0,A", after[1]);
		Assert.Contains("19,1,False,True,STICK-L LEFT", after[1]);
	}

	[Fact]
	public void APadMovesThroughTheMainMenuOneStepPerPushAndChooses()
	{
		Game.MapPad();
		Game.Start("MenuScene");
		Game.Play("key joystick 1 button 7\nwait 30");
		// The stick stays pushed for 20 frames, yet the cursor moves only one row, to RULES.
		Assert.Contains("=>   RULES", Game.Play("axis Joy1 Axis 2 1\nwait 20\naxis Joy1 Axis 2 0\nshow"));
		Assert.Contains("TARGET SCORE", Game.Play("key joystick 1 button 0\nwait 30\nshow"));
		Assert.Contains("=>   RULES", Game.Play("key joystick 1 button 1\nwait 30\nshow"));
	}

	[Fact]
	public void TheControlsMenuRebindsAKeyIgnoringTheChoosingPressAndTheBindingSurvivesARestart()
	{
		Game.Start("MenuScene");
		Game.Play("key space\nwait 30\nkey down\nkey down\nkey down\nkey z\nwait 30\nkey right");
		// The z that chose the row is pressed again here, and the row must still show J, so that
		// press is not taken as the new key.
		Assert.Matches("=>   OR <.*>   J$", Game.Row(Game.Play("key z\nwait 5\nshow"), "MOVE"));
		Assert.Matches("=>   OR <.*>   Q$", Game.Row(Game.Play("key q\nwait 5\nshow"), "MOVE"));
		Assert.Equal("Q", Kinput.GetKeyString("Move", false));

		// A new process reads the Q binding back from the shared prefs file.
		Assert.EndsWith("   Q", Game.Row(Game.Restart("key space\nwait 30\nkey down\nkey down\nkey down\nkey q\nwait 30\nshow"), "MOVE"));

		Assert.EndsWith("   J", Game.Row(Game.Click("RESTORE DEFAULT KEYS"), "MOVE"));
	}
}
