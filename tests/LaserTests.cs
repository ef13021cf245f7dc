/*
 * Drives the laser with the right button. Its release fires the beam, shows Kilcal and the HUD,
 * burns and removes what the beam touches, and moves the camera until it settles back. A second
 * test checks how often the laser may fire.
 */
using UnityEngine;
using Xunit;

public class LaserTests
{
	static void Release()
	{
		// Right is held for one step and then dropped, so the release is seen on the first step of
		// the second line.
		Program.Play("1 900 384 right");
		Program.Play("1 900 384");
	}

	[Fact]
	public void LettingGoOfTheRightButtonFiresTheLaserThatBurnsWhatItTouches()
	{
		Round.Start();
		Dipsy dipsy = Round.Find("Dipsy").GetComponent<Dipsy>();
		GameObject beam = Round.Find("LaserBeam"), kilcal = Round.Find("Kilcal"), hud = Round.Find("LaserHUD"), banner = Round.Find("LaserUnlocker");
		Program.Play("1 512 700 right");
		Program.Play("1 512 700");
		Assert.Contains("sound sfxLaser", Round.said);
		// Pixel (512, 700) is world (0, 8.23), so Dipsy sits at (0, 2.51) facing up, and the beam,
		// 10.5 ahead of it, is at y 13.01.
		Assert.Equal(13.01f, beam.transform.position.y, 3);
		Assert.All(new[] { beam, kilcal, hud, Round.Find("LaserHUD frame"), banner }, g => Assert.True(g.renderer.enabled));
		Assert.Equal(1, dipsy.currentWeaponId);
		GThinkie good = Round.Spawn<GThinkie>(0, 8);
		Program.Play("1 512 700");
		Assert.True(good.burned);
		Assert.True(Camera.main.transform.position != new Vector3(0, 0, -10));
		Program.Play("13 900 384");
		Assert.DoesNotContain(good.gameObject, Engine.objects);

		Program.Play("64 900 384");
		Assert.DoesNotContain(banner, Engine.objects);
		Assert.InRange(hud.transform.localScale.x, 0.4f, 0.7f);
		Program.Play("100 900 384");
		Assert.All(new[] { beam, kilcal, hud }, g => Assert.False(g.renderer.enabled));
		Assert.Equal(0, dipsy.currentWeaponId);
		Assert.NotEqual(0, Camera.main.transform.position.x);
		Program.Play("45 900 384");
		Assert.True(Camera.main.transform.position == new Vector3(0, 0, -10));
	}

	[Fact]
	public void TheLaserFiresTwiceARoundAndNotWhileFiring()
	{
		Round.Start();
		Renderer kilcal = Round.Find("Kilcal").renderer;
		Release();
		Release();
		Program.Play("200 900 384");
		Assert.False(kilcal.enabled);
		Release();
		Assert.True(kilcal.enabled);
		Assert.Null(Round.Find("LaserUnlocker"));
		Program.Play("200 900 384");
		Release();
		Assert.False(kilcal.enabled);
	}
}
