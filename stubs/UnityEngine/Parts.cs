// A stand-in for the Unity engine, not the engine: time, input, camera, application, renderers, sprites,
// sound, animator, colliders and coroutine waits, as the scripts use them (../shared/design.md).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time => Engine.steps * deltaTime;
	}

	public enum KeyCode { Escape, LeftControl, R }

	/// <summary>
	/// State that the start or a test sets: the mouse, the buttons held and the keys pressed this step.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool[] held = new bool[3], was = new bool[3];
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) => held[button];
		public static bool GetMouseButtonUp(int button) => was[button] && !held[button];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Engine.nextLevel = index;
		public static void Quit() => Engine.quit = true;
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>
		/// A 1024 x 768 pixel screen, 10 units from its centre to its top edge.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x - 512) / 38.4f, (p.y - 384) / 38.4f, p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class ParticleRenderer : Renderer
	{
	}

	/// <summary>
	/// Placeholder art: a name.
	/// </summary>
	public class Sprite : Object
	{
	}

	public class Animator : Component
	{
		Dictionary<string, bool> values = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => values[name] = value;
	}

	public class AudioSource : Component
	{
		public float length = 1;
		float started = float.NegativeInfinity;

		public bool isPlaying => Time.time < started + length;

		public void Play()
		{
			started = Time.time;
			Engine.output("sound " + name);
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}
}
