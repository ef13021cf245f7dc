/*
 * Plays seeded rounds and checks what can be measured from outside. The tests cover thought spawn
 * timing and ring radius, Dipsy's orbit and flip, bullets and their range, weapon switching, the
 * hole shrinking and speeding up until the end buttons show, and the reload on R.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void ThoughtsOfAllKindsSpawnOnTheShrinkingRingAndDriftIn()
	{
		Round.Start(thoughts: true);
		float start = Time.time, last = start;
		HashSet<GameObject> seen = new HashSet<GameObject>(Engine.objects);
		void Watch(int steps)
		{
			for (int i = 0; i < steps; i++)
			{
				Program.Play("1 900 384");
				// A new thought is one not seen before and not standing at a Puff's position; a
				// thought at a Puff was converted rather than spawned.
				foreach (GameObject g in Engine.objects.Where(g => g.tag == "Thinkie" && seen.Add(g) && !Round.All("Puff").Any(p => p.transform.position == g.transform.position)))
				{
					Assert.InRange(Time.time - last, 0.24f, 0.98f);
					last = Time.time;
					// The expected ring shrinks from 9.8 to 2.88 over 48 s and then holds; at 24 s
					// it is 9.8 - 6.92 * 0.5 = 6.34.
					float radius = Mathf.Lerp(9.8f, 2.88f, (Time.time - start) / 48);
					Assert.InRange(g.transform.position.magnitude, radius - 0.01f, radius + 0.01f);
				}
			}
		}
		Watch(500);
		Assert.Equal(new[] { "BThinkie", "GThinkie", "UThinkie", "UThinkie2" }, seen.Where(g => g.tag == "Thinkie").Select(g => g.name).Distinct().Order());
		Assert.InRange(seen.First(g => g.name == "GThinkie").transform.position.magnitude, 0, 1.2f);
		// After the 500 watched steps (10 s), these 1900 bring the clock to 48 s, so the last 100
		// steps check the clamped radius of 2.88.
		Program.Play("1900 900 384");
		seen.UnionWith(Engine.objects);
		last = Time.time;
		Watch(100);
	}

	[Fact]
	public void DipsyOrbitsTowardTheMouseAndFlipsOnTheLeft()
	{
		Round.Start();
		Transform dipsy = Round.Find("Dipsy").transform;
		// Pixel x 100 is world x -10.73, so Dipsy orbits to (-2.51, 0) and flips to scale x -1.
		Program.Play("1 100 384");
		Assert.Equal(-2.51f, dipsy.position.x, 3);
		Assert.Equal(-1, dipsy.localScale.x);
		Program.Play("1 512 700");
		Assert.Equal(2.51f, dipsy.position.y, 3);
		Assert.Equal(90, dipsy.eulerAngles.z, 3);
		Assert.Equal(1, dipsy.localScale.x);
	}

	[Fact]
	public void TheLeftButtonFiresBulletsOutToTheOuterCircle()
	{
		Round.Start();
		// These 100 steps are 2 s of fire. The mouse at (900, 384) lies on the x axis, so every
		// bullet flies along y 0.
		Program.Play("100 900 384 left");
		Assert.InRange(Round.said.Count(s => s == "sound sfxBullet"), 7, 8);
		Assert.All(Round.All("Bullet"), b => Assert.True(b.transform.position.x > 3.1f && b.transform.position.y == 0));
		Program.Play("500 900 384");
		Assert.Empty(Round.All("Bullet"));

		Program.Play("13 100 384 left");
		Transform bullet = Round.Find("Bullet").transform;
		Assert.Equal(-1, bullet.localScale.y);
		Program.Play("100 100 384");
		Assert.True(bullet.position.x < -16);
	}

	[Fact]
	public void LeftControlStepsThroughTheWeaponsAndOnlyWeaponZeroShoots()
	{
		Round.Start();
		Dipsy dipsy = Round.Find("Dipsy").GetComponent<Dipsy>();
		Program.Play("50 900 384 left LeftControl");
		Assert.Equal(1, dipsy.currentWeaponId);
		Assert.DoesNotContain("sound sfxBullet", Round.said);
		Program.Play("50 900 384 left LeftControl");
		Assert.Equal(0, dipsy.currentWeaponId);
		Assert.Contains("sound sfxBullet", Round.said);
	}

	[Fact]
	public void TheHoleTurnsFasterAndShrinksUntilTheEndButtonsShow()
	{
		Round.Start();
		Transform hole = Round.Find("Hole").transform;
		GameObject end = Round.Find("EndButtons");
		Program.Play("2 900 384");
		float turn = hole.eulerAngles.z;
		// 2 + 2396 = 2398 steps (47.96 s) keep the round going; 5 more reach 48.06 s and show the
		// end buttons.
		Program.Play("2396 900 384");
		Assert.False(end.activeSelf);
		Assert.True(hole.localScale.x > 0.29f);
		float z = hole.eulerAngles.z;
		Program.Play("5 900 384");
		Assert.True(end.activeSelf);
		Assert.Equal(0.29f, hole.localScale.x);
		Assert.True((hole.eulerAngles.z - z) / 5 > 3 * turn / 2);
	}

	[Fact]
	public void RLoadsTheLevelAnew()
	{
		Round.Start();
		GameObject dipsy = Round.Find("Dipsy");
		Program.Play("1 900 384 R");
		Assert.Equal(new[] { "load level 0", "load level 0" }, Round.said);
		Assert.DoesNotContain(dipsy, Engine.objects);
		Assert.NotNull(Round.Find("Dipsy"));
	}
}
