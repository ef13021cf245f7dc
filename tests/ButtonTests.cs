/*
 * Ends a seeded round and checks the end buttons through the mouse. Hovering and clicking on Again
 * reloads level 0, a click on Quit quits, and Escape quits only once the buttons show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ButtonTests
{
	static void EndRound()
	{
		Round.Start();
		// 2405 steps (48.1 s) outlast the round. Pixel (435, 269) maps to world (-2.01, -2.99),
		// inside Again, and (589, 269) maps to (2.01, -2.99), inside Quit.
		Program.Play("2405 512 600");
		Assert.True(Round.Find("EndButtons").activeSelf);
	}

	[Fact]
	public void TheMouseOverAgainShowsItsHoverSpriteAndAClickStartsTheRoundAnew()
	{
		EndRound();
		SpriteRenderer again = Round.Find("Again").GetComponent<SpriteRenderer>();
		Program.Play("1 435 269");
		Assert.Equal("Again hover", again.sprite.name);
		Program.Play("1 512 600");
		Assert.Equal("Again", again.sprite.name);
		Program.Play("1 435 269 left");
		Program.Play("1 435 269");
		Assert.Equal(2, Round.said.Count(s => s == "load level 0"));
		Assert.False(Round.Find("EndButtons").activeSelf);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void AClickOnQuitQuits()
	{
		EndRound();
		Program.Play("1 589 269 left");
		Program.Play("1 589 269");
		Assert.Equal("quit", Round.said.Last());
		Assert.Single(Round.said, "load level 0");
	}

	[Fact]
	public void EscapeQuitsOnlyWhereAButtonIsLive()
	{
		Round.Start();
		Program.Play("1 512 600 Escape");
		Assert.False(Engine.quit);
		Program.Play("2405 512 600");
		Program.Play("1 512 600 Escape");
		Assert.True(Engine.quit);
	}
}
