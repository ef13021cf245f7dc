/*
 * Spawns thoughts from the generator's templates at chosen points in a seeded round and checks
 * what each kind does. Bullets explode thoughts into fading corpses, and Dipsy catches only good
 * ones, which the idea queue lets out one at a time. The hole explodes or queues thoughts, and an
 * ugly wanderer turns away from the hole, converts good thoughts and stops once shot.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ThoughtTests
{
	[Fact]
	public void ABulletExplodesAThoughtIntoACorpseAndIsUsedUp()
	{
		Round.Start();
		GameObject bullet = Round.BulletInFlight();
		// The thought is placed on the flying bullet's path at y 0, so the next step's physics
		// makes the two overlap.
		BThinkie bad = Round.Spawn<BThinkie>(bullet.transform.position.x, 0);
		Program.Play("1 900 384");
		Assert.Contains(Round.said, s => s.StartsWith("sound sfxShoot"));
		Assert.DoesNotContain(bullet, Engine.objects);
		Assert.NotNull(Round.Find("ThinkieCorpse"));
		Assert.True(bad.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(bad.renderer.enabled);
		Round.BulletInFlight();
		Program.Play("40 900 384");
		Assert.Single(Round.All("ThinkieCorpse"));
		Assert.Single(Round.said, s => s.StartsWith("sound sfxShoot"));
		// The explosion came at step 54. The thought is still there after step 202 and gone by
		// step 204, about 3 s later.
		Program.Play("56 900 384");
		Assert.Contains(bad.gameObject, Engine.objects);
		Program.Play("2 900 384");
		Assert.DoesNotContain(bad.gameObject, Engine.objects);
	}

	[Fact]
	public void ACorpseStaysForASecondThenFadesAndLeaves()
	{
		Round.Start();
		Round.Spawn<BThinkie>(-5, 5).Boom();
		GameObject corpse = Round.Find("ThinkieCorpse");
		SpriteRenderer sprite = corpse.GetComponent<SpriteRenderer>();
		// The corpse appears at step 0. It keeps full alpha at 1 s (50 steps), is about half faded
		// at 2.22 s, near 0.12 at 3.12 s, and gone by 3.22 s.
		Program.Play("50 900 384");
		Assert.Equal(1, sprite.color.a);
		Program.Play("61 900 384");
		Assert.InRange(sprite.color.a, 0.45f, 0.55f);
		Program.Play("45 900 384");
		Assert.InRange(sprite.color.a, 0.1f, 0.15f);
		Program.Play("5 900 384");
		Assert.DoesNotContain(corpse, Engine.objects);
	}

	[Fact]
	public void DipsyCatchesAGoodThoughtWithASoundAndTheCatchLight()
	{
		Round.Start();
		// One step first lets Dipsy settle at (2.51, 0), facing the mouse at world x 10.1; the
		// thoughts are placed at that spot.
		Program.Play("1 900 384");
		GThinkie good = Round.Spawn<GThinkie>(2.51f, 0);
		Program.Play("1 900 384");
		Assert.Contains(Round.said, s => s.StartsWith("sound sfxCatch"));
		Renderer light = Round.Find("CatchLight").renderer;
		Assert.True(light.enabled);
		Assert.False(good.renderer.enabled);
		Vector3 caught = good.transform.position;
		// The catch light is still on 0.4 s after the catch on step 2 and off by 0.52 s.
		Program.Play("20 900 384");
		Assert.True(light.enabled);
		Program.Play("6 900 384");
		Assert.False(light.enabled);
		Assert.Equal(caught, good.transform.position);
	}

	[Fact]
	public void BadAndUglyThoughtsAreNotCaught()
	{
		Round.Start();
		Program.Play("1 900 384");
		Thinkie[] others = { Round.Spawn<BThinkie>(2.51f, 0), Round.Spawn<UThinkie>(2.51f, 0), Round.Spawn<UThinkie2>(2.51f, 0) };
		Program.Play("1 900 384");
		Assert.DoesNotContain(Round.said, s => s.StartsWith("sound sfxCatch"));
		Assert.All(others, t => Assert.True(t.renderer.enabled));
	}

	[Fact]
	public void TheIdeaQueueReleasesACaughtThoughtEvery2_4SecondsOldestFirstIntoTheExitTunnel()
	{
		Round.Start();
		Program.Play("1 900 384");
		GThinkie first = Round.Spawn<GThinkie>(2.51f, 0);
		// The first thought is caught on step 2 and the second on step 12. The first comes out
		// between step 117 (2.34 s) and step 127 (2.54 s), and the second between steps 237 and
		// 247, about 2.4 s after the first.
		Program.Play("10 900 384");
		GThinkie second = Round.Spawn<GThinkie>(2.51f, 0);
		Program.Play("105 900 384");
		Assert.False(first.renderer.enabled);
		Program.Play("10 900 384");
		Assert.True(first.renderer.enabled);
		Assert.False(first.collider2D.enabled);
		Assert.Equal(0.5f, first.transform.localScale.x);
		Assert.Equal(0, first.transform.position.x);
		Assert.InRange(first.transform.position.y, -1.3f, -1.2f);
		Assert.False(second.renderer.enabled);
		Program.Play("110 900 384");
		Assert.False(second.renderer.enabled);
		Assert.True(first.transform.position.y < -1.3f);
		Program.Play("10 900 384");
		Assert.True(second.renderer.enabled);
	}

	[Fact]
	public void AThoughtInTheExitTunnelIsNotShot()
	{
		Round.Start();
		Program.Play("1 900 384");
		GThinkie good = Round.Spawn<GThinkie>(2.51f, 0);
		// After 127 steps the thought has left the queue, so the bullet made on it and the direct
		// BulletHit call find it in the exit tunnel.
		Program.Play("125 900 384");
		GameObject bullet = (GameObject)Object.Instantiate(Round.Find("Dipsy").GetComponent<Dipsy>().bullets[0], good.transform.position, Quaternion.identity);
		good.BulletHit();
		Program.Play("1 900 384");
		Assert.DoesNotContain(Round.said, s => s.StartsWith("sound sfxShoot"));
		Assert.Contains(bullet, Engine.objects);
		Assert.Null(Round.Find("ThinkieCorpse"));
	}

	[Fact]
	public void AtTheHoleGoodAndStillUglyThoughtsExplodeAndBadOnesAreQueued()
	{
		Round.Start();
		// All three start within 0.5 of the centre, where the hole is.
		Thinkie good = Round.Spawn<GThinkie>(0.5f, 0), still = Round.Spawn<UThinkie2>(-0.5f, 0), bad = Round.Spawn<BThinkie>(0, 0.5f);
		Program.Play("1 900 384");
		Assert.Equal(2, Round.All("ThinkieCorpse").Length);
		Assert.True(good.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(still.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(bad.renderer.enabled);
		Program.Play("125 900 384");
		Assert.True(bad.renderer.enabled);
		Assert.Equal(0.5f, bad.transform.localScale.x);
	}

	[Fact]
	public void AnUglyWandererTurnsAwayFromTheHole()
	{
		Round.Start();
		UThinkie ugly = Round.Spawn<UThinkie>(0.5f, 0);
		// The private target field is read by reflection to see the wanderer change course.
		FieldInfo target = typeof(UThinkie).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance);
		Program.Play("1 900 384");
		object before = target.GetValue(ugly);
		Program.Play("1 900 384");
		Assert.NotEqual(before, target.GetValue(ugly));
		Assert.True(ugly.renderer.enabled);
		Assert.Null(Round.Find("ThinkieCorpse"));
	}

	[Fact]
	public void AnUglyWandererTurnsGoodThoughtsBadWithAPuffAndStopsWhenShot()
	{
		Round.Start();
		// Both are spawned at (-5, 5) and overlap at once; a new BThinkie and a Puff take the good
		// thought's place.
		Round.Spawn<UThinkie>(-5, 5);
		GThinkie good = Round.Spawn<GThinkie>(-5, 5);
		Program.Play("1 900 384");
		Assert.DoesNotContain(good.gameObject, Engine.objects);
		Assert.Equal(good.transform.position, Round.Find("BThinkie").transform.position);
		Assert.Equal(50, Round.Find("Puff").GetComponent<ParticleRenderer>().sortingOrder);

		GameObject bullet = Round.BulletInFlight();
		UThinkie ugly = Round.Spawn<UThinkie>(bullet.transform.position.x, 0);
		Program.Play("1 900 384");
		Assert.True(ugly.transform.GetChild(0).gameObject.activeSelf);
		Vector3 shot = ugly.transform.position;
		Program.Play("10 900 384");
		Assert.Equal(shot, ugly.transform.position);
	}
}
