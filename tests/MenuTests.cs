/*
 * Drives the menu scene through script strings given to Game.Play, Game.Click and Game.Restart
 * (key presses, axis moves, GUI clicks, waits) and checks the screen text each returns after a
 * show step. Most tests begin with ToMainMenu, and Panel and Playing cut one player's panel or the
 * now-playing line out of that text. Game.Restart checks what outlives a new start, and the join
 * test also reads the GlobalJunk fields set when play begins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Every test calling this relies on space leaving the title screen, which StartTests checks on
	/// its own.
	/// </summary>
	static void ToMainMenu()
	{
		Game.Start("MenuScene");
		Game.Play("key space\nwait 30");
	}

	/// <summary>
	/// Keeps the text between the "-- Player N --" header and the next "-- " marker; with no such
	/// header Split gives one element and [1] throws, failing the test.
	/// </summary>
	static string Panel(string screen, int player) => screen.Split("-- Player " + player + " --")[1].Split("-- ")[0];

	/// <summary>
	/// An empty string stands for silence in the music test.
	/// </summary>
	static string Playing(string screen) => screen.Split('\n').FirstOrDefault(l => l.StartsWith("-- playing:")) ?? "";

	[Fact]
	public void TheMouseHoversAndClicksAnItemAndReloadGoesBack()
	{
		ToMainMenu();
		Assert.Contains("MUTE MUSIC", Game.Click("OPTIONS"));
		// After key x goes back, the clicked OPTIONS item must still carry the "=>" marker.
		Assert.Contains("=>   OPTIONS", Game.Play("key x\nwait 30\nshow"));
	}

	[Fact]
	public void RulesToggleWithTheirDisplaysStayAfterARestartAndDefaultsResetThem()
	{
		ToMainMenu();
		// Given the defaults checked below, one z takes TARGET SCORE from 5 to 10 wins and two z
		// presses take BULLETS from 6 to infinite.
		string rules = Game.Play("key down\nkey z\nwait 30\nkey z\nkey down\nkey z\nkey z\nshow");
		Assert.EndsWith("10 WINS", Game.Row(rules, "TARGET SCORE"));
		Assert.EndsWith("INFINITE BULLETS", Game.Row(rules, "BULLETS"));

		// Restart must walk back into the rules screen, and the changed values must still be
		// there.
		string restarted = Game.Restart("key space\nwait 30\nkey down\nkey z\nwait 30\nshow");
		Assert.EndsWith("10 WINS", Game.Row(restarted, "TARGET SCORE"));
		Assert.EndsWith("INFINITE BULLETS", Game.Row(restarted, "BULLETS"));

		string defaults = Game.Click("DEFAULT RULES");
		Assert.EndsWith("5 WINS", Game.Row(defaults, "TARGET SCORE"));
		Assert.EndsWith("6 BULLETS", Game.Row(defaults, "BULLETS"));
	}

	[Fact]
	public void AChosenResolutionCountsDownUntilKeptAndIsRestoredAtTheNextStart()
	{
		ToMainMenu();
		// Down twice then z opens OPTIONS, the same path the music test uses.
		Game.Play("key down\nkey down\nkey z\nwait 30");
		Game.Click("DISPLAY");
		// Keeps the second comma-separated field of the first shown line as the starting
		// resolution.
		string before = Game.Play("show").Split('\n')[0].Split(", ")[1];
		string confirm = Game.Play("key right\nkey z\nwait 30\nshow");
		Assert.Contains("1920x1080 full screen", confirm);
		Assert.Contains("15 seconds until resolution reverts", confirm);
		// 300 waits take the countdown from 15 to 10 seconds, so 60 waits make one second; 600
		// more run it to zero, and the old resolution comes back.
		Assert.Contains("10 seconds until", Game.Play("wait 300\nshow"));
		Assert.Contains(before, Game.Play("wait 600\nshow"));

		// Each z reapplies the chosen mode so CANCEL and then KEEP THIS RESOLUTION can be tried in
		// turn.
		Game.Play("key z\nwait 30");
		Assert.Contains(before, Game.Click("CANCEL"));
		Game.Play("key z\nwait 30");
		Assert.Contains("1920x1080 full screen", Game.Click("KEEP THIS RESOLUTION"));
		Assert.Contains("1920x1080 full screen", Game.Restart("show"));
	}

	[Fact]
	public void ScreenSizeQualityAndLanguageChangeWhatTheScreenShows()
	{
		ToMainMenu();
		Game.Play("key down\nkey down\nkey z\nwait 30");
		// Five downs reach LANGUAGE, where right switches to French and left back to English.
		string french = Game.Play("key down\nkey down\nkey down\nkey down\nkey down\nkey right\nshow");
		Assert.EndsWith("FRANÇAIS", Game.Row(french, "LANGUAGE"));
		Assert.EndsWith("AVANT DE DÉGAINER", Game.Row(french, "AIM ARROW"));
		Assert.EndsWith("ENGLISH", Game.Row(Game.Play("key left\nshow"), "LANGUAGE"));

		string display = Game.Play("key down\nkey z\nwait 30\nkey down\nkey down\nshow");
		string smaller = Game.Play("key left\nkey left\nkey left\nwait 30\nshow");
		// Shrinking the screen size three steps must move the BACK row, and three rights restore
		// it.
		Assert.NotEqual(Game.Row(display, "BACK"), Game.Row(smaller, "BACK"));
		Game.Play("key right\nkey right\nkey right");
		Assert.EndsWith("SIMPLE", Game.Row(Game.Play("key down\nkey left\nshow"), "QUALITY"));
		Assert.EndsWith("GOOD", Game.Row(Game.Play("key right\nshow"), "QUALITY"));
	}

	[Fact]
	public void PeopleJoinPickOneCharacterEachReadyUpAddBotsAndStart()
	{
		Game.MapPad();
		Input.PlugJoysticks("Xbox Pad", "Xbox Pad");
		ToMainMenu();
		string alone = Game.Play("key z\nwait 30\nkey z\nkey z\nshow");
		Assert.Contains("READY!", Panel(alone, 1));
		Assert.Contains("NEED MORE PLAYERS OR BOTS", alone);

		// Keeps the keyboard player's character to steer player 2 onto it.
		int kb = GlobalJunk.GetLastCharaSelected(GamepadSlot.keyboard);
		Assert.Contains(GlobalJunk.GetName(GlobalJunk.GetLastCharaSelected(GamepadSlot.player2)), Panel(Game.Play("key joystick 2 button 0\nshow"), 2));
		// One flick of the joystick axis and back moves the selection one step.
		string push = "axis Joy2 Axis 1 1\nwait 2\naxis Joy2 Axis 1 0\nwait 2\n";
		string panel = "";
		for (int i = 0; i < 6 && !panel.Contains(GlobalJunk.GetName(kb)); i++) panel = Panel(Game.Play(push + "show"), 2);
		panel = Panel(Game.Play("key joystick 2 button 0\nshow"), 2);
		Assert.Contains("(TAKEN)", panel);
		Assert.DoesNotContain("READY!", panel);
		string names = "";
		for (int i = 0; i < 6; i++) names += Panel(Game.Play(push + "show"), 2);
		// Six steps show six different names, so the list has six entries and the sixth step lands
		// back on the taken character; the one extra push below moves off it before confirming.
		Assert.Equal(6, Enumerable.Range(0, 6).Count(c => names.Contains(GlobalJunk.GetName(c))));
		Assert.DoesNotContain("THE STRANGER", names);
		string both = Game.Play(push + "key joystick 2 button 0\nshow");
		Assert.Contains("READY!", Panel(both, 2));
		Assert.Contains("PRESS START!", both);

		// Key c adds a bot as player 3 and key v removes it.
		Assert.Contains("BOT", Panel(Game.Play("key c\nshow"), 3));
		Assert.DoesNotContain("BOT", Panel(Game.Play("key v\nshow"), 3));

		Game.Play("key return");
		// Return starts the game with joined players in order and their chosen characters.
		Assert.Equal(new[] { GamepadSlot.keyboard, GamepadSlot.player2 }, GlobalJunk.playerGamepadSlots);
		Assert.Equal(kb, GlobalJunk.playerCharacters[0]);
		Assert.NotEqual(kb, GlobalJunk.playerCharacters[1]);
		Assert.False(GlobalJunk.useDefaultPlayerSetup);
	}

	[Fact]
	public void MusicPlaysThePlaylistInOrderAndRoundAndMuteIsRemembered()
	{
		ToMainMenu();
		string first = Playing(Game.Play("show"));
		Assert.NotEqual("", first);
		var order = new System.Collections.Generic.List<string> { first };
		// Polls up to 40 times, recording each track change, until three entries exist; the third
		// must equal the first, so the playlist wraps round.
		for (int i = 0; i < 40 && order.Count < 3; i++)
		{
			string now = Playing(Game.Play("wait 30\nshow"));
			if (now != "" && now != order[order.Count - 1]) order.Add(now);
		}
		Assert.Equal(3, order.Count);
		Assert.NotEqual(first, order[1]);
		Assert.Equal(first, order[2]);

		Game.Play("key down\nkey down\nkey z\nwait 30");
		// Mute is the first options row, so z turns it ON; the track line must stay gone after a
		// restart until z turns it off.
		Assert.EndsWith("ON", Game.Row(Game.Play("key z\nshow"), "MUTE MUSIC"));
		Assert.Equal("", Playing(Game.Play("wait 5\nshow")));
		Assert.Equal("", Playing(Game.Restart("wait 5\nshow")));
		Assert.NotEqual("", Playing(Game.Play("key z\nwait 5\nshow")));
	}

	[Fact]
	public void SResolutionExampleListsTheModesAndAClickAsksToAcceptOrCancel()
	{
		Game.Start("SResolutionExample");
		string before = Game.Play("show").Split('\n')[0].Split(", ")[1];
		Assert.Contains("[Select Resolution]  512 x 256", Game.Play("show"));
		// Entry #6 must show as 512x256 windowed and ask for confirmation.
		string asked = Game.Play("gui Select Resolution #6\nshow");
		Assert.Contains("512x256 windowed", asked);
		Assert.Contains("Is this resolution OK?", asked);
		Assert.Contains(before, Game.Play("gui Cancel\nshow"));
		Game.Play("gui Select Resolution #6");
		Assert.Contains("Current resolution is 512 x 256", Game.Play("gui Accept\nwait 1000\nshow"));
		Game.Play("gui Select Resolution #10\ngui Accept");
	}
}
