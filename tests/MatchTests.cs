/*
 * Plays whole matches through Game with typed commands, then reads the result through
 * GlobalJunk.match and GlobalJunk's settings. Settings a test changes are saved with SaveSettings,
 * and many tests set them back, because every test in the process shares one PlayerPrefs file.
 * StartDuel is the common way in: it sets up a mapped pad and a keyboard player on map type 0 and
 * gets past the help screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	const string Draw = "key joystick 1 button 0\nkey joystick 2 button 0\nwait 5";

	[Fact]
	public void TwoPadsPlayRoundsFromThePlayerSelectUntilTheGameIsOver()
	{
		Game.MapPad();
		Input.PlugJoysticks("Xbox Pad", "Xbox Pad");
		GlobalJunk.SetLastCharaSelected(GamepadSlot.player1, 0);
		GlobalJunk.SetLastCharaSelected(GamepadSlot.player2, 1);
		GlobalJunk.mapType = 0;
		// A target score of 2 means the second round won ends the game.
		GlobalJunk.targetScore = 2;
		GlobalJunk.SaveSettings();
		Game.Start("MenuScene");
		Game.Play("key joystick 1 button 7\nwait 30\nkey joystick 1 button 0\nwait 30");
		Game.Play("key joystick 1 button 0\nkey joystick 1 button 0\nkey joystick 2 button 0\nkey joystick 2 button 0");
		Assert.Contains("HOW TO PLAY", Game.Play("key joystick 1 button 7\nwait 5\nshow"));

		Assert.DoesNotContain("HOW TO PLAY", Game.Play("key joystick 1 button 0\nwait 30\nshow"));
		string round = Game.Play(Draw + "\nkey joystick 1 button 5\nwait 5\nshow");
		Assert.Contains("bullet", round);
		// 150 frames are enough for the shot to land and the results to show one player at 1 of 2
		// and the other at 0.
		string results = Game.Play("wait 150\nshow");
		Assert.Contains("ROUND RESULTS", results);
		Assert.Contains("1 / 2", results);
		Assert.Contains("0 / 2", results);

		string next = Game.Play("key joystick 1 button 7\nwait 5\nshow");
		Assert.DoesNotContain("ROUND RESULTS", next);
		Assert.DoesNotContain("HOW TO PLAY", next);
		Assert.Contains("GAME OVER", Game.Play(Draw + "\nkey joystick 1 button 5\nwait 150\nshow"));
		Assert.Contains("== MenuScene", Game.Play("key joystick 1 button 7\nwait 5\nshow"));
		GlobalJunk.mapType = -1;
		GlobalJunk.targetScore = 5;
		GlobalJunk.SaveSettings();
	}

	// A keyboard player and a pad from the player select, on the Quick Duel, past the help screen.
	static MatchManager StartDuel()
	{
		Game.MapPad();
		Input.PlugJoysticks("Xbox Pad");
		GlobalJunk.mapType = 0;
		Game.Start("MenuScene");
		Game.Play("key space\nwait 30\nkey z\nwait 30\nkey z\nkey z\nkey joystick 1 button 0\nkey joystick 1 button 0\nkey return\nwait 5\nkey z\nwait 30");
		// mapType 0 is needed only while the duel starts, and it is set back right after.
		GlobalJunk.mapType = -1;
		return GlobalJunk.match;
	}

	[Fact]
	public void AKeyboardPlayerAimsWithTheMouseMovesAndReloadsAndASlowShotStopsAFastOne()
	{
		MatchManager match = StartDuel();
		Game.Play("key z\nkey joystick 1 button 0\nwait 5");
		Assert.True(match.action);
		// Mouse X reads 1 for one frame and then 0, which turns the aim; z then moves and x
		// reloads, and the asserts show the player ending on the node at x = -2.
		Game.Play("axis Mouse X 1\naxis Mouse X 0\nkey z\nwait 10\nkey x\nwait 10");
		Assert.Equal(-2f, match.players[0].currentMapNode.transform.position.x);
		// v fires the keyboard player's shot and pad button 5 fires the pad's, and the screen
		// shows both bullets in flight.
		Assert.Contains("bullet   +   +   bullet", Game.Play("key v\nkey joystick 1 button 5\nwait 5\nshow"));
		string results = Game.Play("wait 300\nshow");
		// Per the test name, the slow shot stops the fast one and goes on to kill the pad player.
		Assert.True(match.players[1].dead);
		Assert.False(match.players[0].dead);
		Assert.Contains("ROUND RESULTS", results);
	}

	[Fact]
	public void StartPausesAndHoldingReloadQuitsToTheMenuAsEscapeDoes()
	{
		StartDuel();
		Assert.Contains("PAUSED", Game.Play("key return\nwait 20\nshow"));
		// After 20 frames of holding x, the match level is still shown; the menu appears only 30
		// frames later.
		Assert.Contains("== asdf", Game.Play("hold x\nwait 20\nshow"));
		Assert.Contains("== MenuScene", Game.Play("wait 30\nrelease x\nshow"));
		StartDuel();
		Assert.Contains("== MenuScene", Game.Play("key escape\nshow"));
	}

	[Fact]
	public void TheCountdownDrawsForEveryoneAndAnEarlyShotCostsAFootOrWithBackfireALife()
	{
		GlobalJunk.countdownToDraw = true;
		GlobalJunk.SaveSettings();
		MatchManager match = StartDuel();
		// With the countdown on, pressing c before it ends shows the shot foot, and the draw has
		// not happened yet.
		Assert.Contains("(SHOT FOOT)", Game.Play("key c\nwait 5\nshow"));
		Assert.False(match.action);
		Game.Play("wait 200");
		Assert.True(match.action);
		GlobalJunk.countdownToDraw = false;
		GlobalJunk.earlyDrawShootFoot = false;
		GlobalJunk.earlyDrawBackfire = true;
		GlobalJunk.SaveSettings();
		match = StartDuel();
		Game.Play("key z\nwait 5\nkey c\nwait 5");
		// The settings are put back before the asserts, so a failing assert does not leave
		// backfire on for later tests.
		GlobalJunk.earlyDrawShootFoot = true;
		GlobalJunk.earlyDrawBackfire = false;
		GlobalJunk.SaveSettings();
		Assert.True(match.players[0].dead);
		Assert.Contains("ROUND RESULTS", Game.Play("wait 200\nshow"));
	}

	[Fact]
	public void SequentialOrderTakesTheNextEnabledMapThatFitsThePlayers()
	{
		GlobalJunk.randomMapOrder = false;
		GlobalJunk.SaveSettings();
		// Worked sequence: from map 0 the next match takes map 3, from map 3 it wraps to 0, and
		// with map 3 disabled it stays on 0 when starting from 0.
		GlobalJunk.lastMap = 0;
		Game.Start("MatchSetup");
		Game.Play("gui START GAME\nwait 5");
		Assert.Equal(3, GlobalJunk.lastMap);
		Game.Start("MatchSetup");
		Game.Play("gui START GAME\nwait 5");
		Assert.Equal(0, GlobalJunk.lastMap);
		GlobalJunk.mapsEnabled[3] = false;
		GlobalJunk.SaveSettings();
		Game.Start("MatchSetup");
		Game.Play("gui START GAME\nwait 5");
		GlobalJunk.mapsEnabled[3] = true;
		GlobalJunk.randomMapOrder = true;
		GlobalJunk.SaveSettings();
		Assert.Equal(0, GlobalJunk.lastMap);
	}

	[Fact]
	public void MatchSetupStartsAMatchWithItsPlayersAndMap()
	{
		Game.Start("MatchSetup");
		// gui > clicks the first control shown as >, and gui > #2 clicks the second; after these
		// two clicks the screen says the map does not support 3 players.
		Assert.Contains("THIS MAP DOESN'T SUPPORT 3 PLAYERS", Game.Play("gui >\ngui > #2\nshow"));
		Game.Play("gui > #2\ngui START GAME\nwait 5");
		// The defaults are restored before the asserts, so a failed assert still leaves them for
		// later tests.
		GlobalJunk.mapType = -1;
		GlobalJunk.playercount = 2;
		Assert.Equal(3, GlobalJunk.match.players.Length);
		Assert.Equal(1, GlobalJunk.lastMap);
	}

	[Fact]
	public void AQuickMatchFromTheRulesMenuPlaysItsPlayersOnItsMap()
	{
		GlobalJunk.mapType = -1;
		GlobalJunk.playercount = 2;
		Game.Start("MenuScene");
		// The keys walk the rules menu to its quick match, and the asserts show it started with 3
		// players on map 3.
		Game.Play("key space\nwait 40\nkey down\nkey z\nwait 30\n" + string.Concat(Enumerable.Repeat("key down\n", 20)) + "key right\nkey down\nkey right\nkey z\nwait 5");
		GlobalJunk.mapType = -1;
		GlobalJunk.playercount = 2;
		Assert.Equal(3, GlobalJunk.match.players.Length);
		Assert.Equal(3, GlobalJunk.lastMap);
	}

	[Fact]
	public void AQuickMatchAfterThePlayerSelectOrItsMatchPlaysItsOwnPlayers()
	{
		// From the player select, escape goes back to the menu, and the same keys as in the test
		// above reach the quick match.
		string toQuickMatch = "key escape\nwait 30\nkey down\nkey z\nwait 30\n" + string.Concat(Enumerable.Repeat("key down\n", 20));
		Game.Start("MenuScene");
		Game.Play("key space\nwait 40\nkey z\nwait 30\n" + toQuickMatch + "key z\nwait 5");
		Assert.Equal(2, GlobalJunk.match.players.Length);
		Game.Start("MenuScene");
		Game.Play("key space\nwait 40\nkey z\nwait 30\nkey z\nkey z\nkey c\nkey return\nwait 5\nkey z\nwait 30\nkey escape\nwait 30\n" + toQuickMatch + "key right\nkey right\nkey right\nkey z\nwait 5");
		GlobalJunk.playercount = 2;
		Assert.Equal(3, GlobalJunk.match.players.Length);
	}

	[Fact]
	public void AMapChosenForAnEarlierMatchIsNotForcedOnOneItHasNoLayoutFor()
	{
		Game.Start("MatchSetup");
		Game.Play("gui > #2\ngui START GAME\nwait 5");
		Assert.Equal(0, GlobalJunk.lastMap);
		// The second match is started from a player select, and the assert shows it has three
		// players.
		Game.Play("key escape\nwait 5\nkey space\nwait 40\nkey z\nwait 30\nkey z\nkey z\nkey c\nkey c\nkey return\nwait 5");
		GlobalJunk.mapType = -1;
		Assert.Equal(3, GlobalJunk.match.players.Length);
		Assert.NotEqual(0, GlobalJunk.lastMap);
	}

	[Fact]
	public void APausedMatchHoldsItsBullets()
	{
		MatchManager match = StartDuel();
		Game.Play("key z\nkey joystick 1 button 0\nwait 5\nkey v\nkey return\nwait 5");
		Assert.True(match.paused);
		// The first bullet's position must not change through 300 paused frames.
		Vector3 at = match.bullets[0].transform.position;
		Game.Play("wait 300");
		Assert.Equal(at, match.bullets[0].transform.position);
		Assert.False(match.players[1].dead);
	}

	[Fact]
	public void AnIdleTitleScreenStartsABotsMatchInAttractModeAndAPressEndsIt()
	{
		Game.Start("MenuScene");
		// After 1700 idle frames the title is still shown; 120 more frames start the bots' demo.
		Assert.Contains("PRESS START", Game.Play("wait 1700\nshow"));
		string demo = Game.Play("wait 120\nshow");
		Assert.Contains("== asdf", demo);
		Assert.Contains("DEMO", demo);
		Assert.All(GlobalJunk.match.players, p => Assert.True(p.bot));
		Assert.Contains("PRESS START", Game.Play("key z\nwait 5\nshow"));
		Assert.False(GlobalJunk.attractMode);
	}
}
