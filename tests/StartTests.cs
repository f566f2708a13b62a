/*
 * Checks that space leaves the title screen for the main menu and that escape steps back before
 * quitting.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TitleScreenGoesToTheMainMenuAndEscapeThereQuits()
	{
		Game.Start("MenuScene");
		Assert.Contains("PRESS START", Game.Play("show"));
		string menu = Game.Play("key space\nwait 40\nshow");
		Assert.Contains(">   PLAY", menu);
		Assert.Contains("QUIT", menu);
		Assert.DoesNotContain("PRESS START", menu);

		// Escape on the main menu only returns to the title; the next escape quits.
		Assert.Contains("PRESS START", Game.Play("key escape\nwait 40\nshow"));
		Assert.False(Engine.quit);
		Game.Play("key escape");
		Assert.True(Engine.quit);
	}
}
