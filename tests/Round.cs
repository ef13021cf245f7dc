using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Level 0 as play builds it, played through play's input lines, with what it says kept.
/// </summary>
static class Round
{
	public static List<string> said = new List<string>();

	public static void Start(bool thoughts = false)
	{
		said.Clear();
		Engine.output = said.Add;
		Engine.quit = false;
		Engine.steps = 0;
		Input.was = new bool[3];
		Program.Start(1);
		Find("ThinkieGenerator").SetActive(thoughts);
	}

	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

	public static GameObject[] All(string name) => Engine.objects.Where(g => g.name == name).ToArray();

	/// <summary>
	/// Fires one bullet to the right and lets it fly well clear of Dipsy.
	/// </summary>
	public static GameObject BulletInFlight()
	{
		Program.Play("13 900 384 left");
		Program.Play("40 900 384");
		return Find("Bullet");
	}

	public static T Spawn<T>(float x, float y) where T : Thinkie
	{
		Thinkie prefab = Find("ThinkieGenerator").GetComponent<ThinkieGenerator>().thinkies.OfType<T>().First();
		return (T)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}
}
