/*
 * Builds level 0 entirely in code on the UnityEngine classes under stubs, then drives it from
 * text. Play parses each stdin line into Input state and a number of engine steps, and Frame then
 * prints the camera and every visible sprite. Start seeds Random when given a seed and registers
 * Level0 as level 0 before loading it, so a later level load rebuilds the same scene. Level0 sets
 * the scripts' fields by hand through small builders. Objects passed to Engine.Prefab leave the
 * scene and serve only as templates for Instantiate. The tests call Start and Play directly
 * instead of Main.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds level 0 in code on the engine's stand-in, plays the input lines from stdin and prints
/// the sounds, level loads, quit and a frame after each line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// With the invariant culture as the default, float.Parse reads "435.5" and the F2 output
		// writes a '.' decimal point whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// An optional first argument seeds Random so a run can be repeated; without it Random
		// keeps its unseeded generator.
		Start(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
		string line;
		// Quit is checked before each read, so once a step calls Application.Quit no further line
		// is read or played.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Play(line);
			Frame();
		}
	}

	public static void Start(int? seed)
	{
		if (seed != null)
			UnityEngine.Random.seed = seed.Value;
		// Level0 must be in Engine.levels before Load(0) calls it; a later
		// Application.LoadLevel(0) runs the same builder again for a fresh scene.
		Engine.levels[0] = Level0;
		Engine.Load(0);
	}

	/// <summary>
	/// STEPS X Y [left] [right] [KEY ...]: the mouse at pixel (X, Y), the buttons held, the keys pressed
	/// on the first step.
	/// </summary>
	public static void Play(string line)
	{
		// words[0] is the step count and words[1..2] are the mouse pixels; "13 900 384 left" plays
		// 13 steps with the mouse at (900, 384) and button 0 held.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
		// The buttons stay held for every step of the line. Step copies held into was after each
		// step, so a release shows as GetMouseButtonUp only on the first step of the next line
		// that drops the button.
		Input.held = new[] { words.Contains("left"), words.Contains("right"), false };
		// Words that name no KeyCode, such as "left" and "right", are skipped. Step clears the
		// keys after the first step, so a key counts as pressed on that step alone.
		foreach (string word in words.Skip(3))
			if (Enum.TryParse(word, out KeyCode key))
				Input.keys.Add(key);
		// Stops partway through the line when a step quits.
		for (int i = 0; i < int.Parse(words[0]) && !Engine.quit; i++)
			Engine.Step();
	}

	static void Frame()
	{
		// Camera.main is found by the "MainCamera" tag, so this needs Level0's camera in the
		// scene.
		Vector3 c = Camera.main.transform.position;
		Console.WriteLine($"time {Time.time:F2} camera ({c.x:F2}, {c.y:F2})");
		foreach (GameObject g in Engine.objects)
		{
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			// Objects with no sprite renderer, with the renderer turned off, or under an inactive
			// parent print nothing; alpha is printed only below 1.
			if (r == null || !r.enabled || !g.activeInHierarchy)
				continue;
			Vector3 p = g.transform.position, s = g.transform.lossyScale;
			string alpha = r.color.a < 1 ? $" alpha {r.color.a:F2}" : "";
			Console.WriteLine($"  {r.sprite.name} ({p.x:F2}, {p.y:F2}) angle {g.transform.eulerAngles.z:F0} scale ({s.x:F2}, {s.y:F2}){alpha}");
		}
	}

	static void Level0()
	{
		// The camera is made first, at z -10; Mouse converts pixels through Camera.main on every
		// step.
		Make("Main Camera", "MainCamera", null, 0, 0, -10).AddComponent<Camera>();
		Hole hole = Show(Make("Hole")).AddComponent<Hole>();
		Box(Make("IdeaQueue", "IdeaQueue"), 1, 1, false).AddComponent<IdeaQueue>();

		GameObject dipsy = Box(Show(Make("Dipsy", "Dipsy")), 1, 1, true);
		Dipsy d = dipsy.AddComponent<Dipsy>();
		// The weapon tip sits 0.6 ahead of Dipsy. The beam's 20 by 0.5 trigger box is centred 10.5
		// ahead, so it runs from 0.5 to 20.5 along Dipsy's x axis.
		d.weaponTip = Make("WeaponTip", null, dipsy.transform, 0.6f).transform;
		d.catchLight = Show(Make("CatchLight", null, dipsy.transform));
		d.laser = Box(Show(Make("LaserBeam", "LaserBeam", dipsy.transform, 10.5f)), 20, 0.5f, true).AddComponent<LaserBeam>();
		d.sfxCatch = new[] { Sound(dipsy, "sfxCatch 1"), Sound(dipsy, "sfxCatch 2") };
		d.sfxBullet = Sound(dipsy, "sfxBullet");
		d.sfxLaser = Sound(dipsy, "sfxLaser");
		d.sfxShoot = new[] { Sound(dipsy, "sfxShoot 1"), Sound(dipsy, "sfxShoot 2") };
		GameObject bullet = Box(Show(Make("Bullet", "Bullet")), 0.3f, 0.3f, true);
		bullet.AddComponent<Bullet>();
		// Weapon 0 is the bullet, taken out of the scene as a template; weapon 1 is the laser
		// object, which stays in the scene under Dipsy.
		d.bullets = new[] { Engine.Prefab(bullet), d.laser.gameObject };

		Show(Make("Kilcal", "Kilcal")).renderer.enabled = false;
		Show(Make("LaserHUD", "LaserHUD", Show(Make("LaserHUD frame", null, null, -11, 8)).transform)).AddComponent<LaserHUD>();
		Show(Make("LaserUnlocker", "LaserUnlocker")).AddComponent<LaserUnlocker>();

		GameObject corpse = Show(Make("ThinkieCorpse"));
		corpse.AddComponent<ThinkieCorpse>();
		Engine.Prefab(corpse);
		// Puff has a particle renderer but no sprite renderer, so Frame never prints it.
		GameObject puff = Make("Puff");
		puff.AddComponent<ParticleRenderer>();
		UThinkie ugly = Thought<UThinkie>(corpse, false);
		BThinkie bad = Thought<BThinkie>(corpse, true);
		ugly.bad = bad.transform;
		ugly.puf = Engine.Prefab(puff).transform;
		// Each thought type becomes a prefab tagged "Thinkie". Only UThinkie gets a non-trigger
		// box, so it gets collision messages against other non-trigger boxes such as IdeaQueue's.
		Make("ThinkieGenerator").AddComponent<ThinkieGenerator>().thinkies = new Thinkie[] { Thought<GThinkie>(corpse, true), bad, ugly, Thought<UThinkie2>(corpse, true) };

		// The buttons are built under EndButtons, which is then deactivated. Wake skips inactive
		// objects, so the buttons' behaviours get Awake only once SetActive(true) wakes them.
		GameObject end = hole.endButtons = Make("EndButtons", "EndButtons");
		end.AddComponent<EndButtons>();
		// Each button's 3 by 1 box is centred at (x, -3), so Again covers x -3.5 to -0.5 and Quit
		// covers 0.5 to 3.5, both over y -3.5 to -2.5.
		MakeButton(end, "Again", -2).isPlay = true;
		MakeButton(end, "Quit", 2).isQuit = true;
		end.SetActive(false);
	}

	static GameObject Make(string name, string tag = null, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name) { tag = tag };
		// The parent is set before the position, so x, y and z are local to the parent.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A sprite renderer with a blank placeholder sprite named after the object.
	/// </summary>
	static GameObject Show(GameObject g)
	{
		// The sprite's name is what Frame prints and what the tests compare.
		g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = g.name };
		return g;
	}

	static GameObject Box(GameObject g, float width, float height, bool trigger)
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return g;
	}

	static AudioSource Sound(GameObject g, string name)
	{
		AudioSource s = g.AddComponent<AudioSource>();
		// Its name is what AudioSource.Play prints as "sound NAME".
		s.name = name;
		return s;
	}

	static T Thought<T>(GameObject corpse, bool trigger) where T : Thinkie, new()
	{
		// Each thought is named after its type, tagged "Thinkie", given a 0.8 box, and gets an
		// inactive Explosion as child 0, which the tests read through GetChild(0).
		GameObject g = Box(Show(Make(typeof(T).Name, "Thinkie")), 0.8f, 0.8f, trigger);
		g.AddComponent<Animator>();
		Show(Make("Explosion", null, g.transform)).SetActive(false);
		T t = g.AddComponent<T>();
		t.corpse = corpse;
		// Prefab takes the thought and its Explosion child out of the scene; the generator and the
		// tests Instantiate copies of it.
		Engine.Prefab(g);
		return t;
	}

	static Button MakeButton(GameObject end, string name, float x)
	{
		GameObject g = Box(Show(Make(name, null, end.transform, x, -3)), 3, 1, true);
		Button b = g.AddComponent<Button>();
		// normal keeps the sprite that Show named after the button; hover is named "Again hover"
		// or "Quit hover".
		b.normal = g.GetComponent<SpriteRenderer>().sprite;
		b.hover = new Sprite { name = name + " hover" };
		return b;
	}
}
