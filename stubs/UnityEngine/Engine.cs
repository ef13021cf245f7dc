// A stand-in for the Unity engine, not the engine: it runs the scripts' messages in fixed steps of
// Time.deltaTime, with their objects, transforms, box colliders, mouse messages, coroutines and level
// loads (../shared/design.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static Action<string> output = Console.WriteLine;
		public static int steps, nextLevel = -1;
		public static bool quit;
		static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Collider2D over;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Unlike Unity, where FixedUpdate and Update run at separate rates, each step here sends
		/// Start to new behaviours, then one FixedUpdate, then the physics and mouse messages, then
		/// one Update, all at a fixed 0.02 s.
		/// </summary>
		public static void Step()
		{
			steps++;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				Send(b, "FixedUpdate");
			Physics();
			Mouse();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				Send(b, "Update");
			foreach (var r in routines.ToArray())
				if (!r.owner.gameObject.live || Time.time >= r.wake - 0.0001f) // past the wait, less float rounding
				{
					routines.Remove(r);
					if (r.owner.gameObject.live)
						Run(r.owner, r.routine);
				}
			objects.RemoveAll(g => !g.live);
			Input.was = (bool[])Input.held.Clone();
			Input.keys.Clear();
			if (quit)
				output("quit");
			if (nextLevel >= 0)
				Load(nextLevel);
		}

		public static void Load(int level)
		{
			foreach (GameObject g in objects)
				g.live = false;
			objects.Clear();
			routines.Clear();
			touching.Clear();
			over = null;
			nextLevel = -1;
			output("load level " + level);
			levels[level]();
			foreach (GameObject g in objects.ToArray())
				Wake(g);
		}

		/// <summary>
		/// Takes a built object and its children out of the scene, as a template for Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject g)
		{
			Drop(g);
			objects.RemoveAll(o => !o.live);
			return g;
		}

		internal static void Drop(GameObject g)
		{
			g.live = false;
			foreach (Transform t in g.transform.children)
				Drop(t.gameObject);
		}

		internal static void Wake(GameObject g)
		{
			if (!g.live || !g.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (!b.awake)
				{
					b.awake = true;
					Send(b, "Awake");
				}
			foreach (Transform t in g.transform.children.ToArray())
				Wake(t.gameObject);
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(g => g.live && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		/// <summary>
		/// Overlapping colliders: trigger messages where either is a trigger, else collision messages, to both.
		/// </summary>
		static void Physics()
		{
			BoxCollider2D[] boxes = Boxes();
			Vector3[][] corners = boxes.Select(Corners).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if (Overlap(corners[i], corners[j]))
						now.Add((boxes[i], boxes[j]));
			foreach ((Collider2D a, Collider2D b) in now)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				string kind = trigger ? "OnTrigger" : "OnCollision";
				object toA = trigger ? b : new Collision2D { gameObject = b.gameObject };
				object toB = trigger ? a : new Collision2D { gameObject = a.gameObject };
				// No exit messages are ever sent. Unlike Unity, two colliders meet here without
				// any Rigidbody2D.
				foreach (string phase in touching.Contains((a, b)) ? new[] { "Stay2D" } : new[] { "Enter2D", "Stay2D" })
				{
					Tell(a.gameObject, kind + phase, toA);
					Tell(b.gameObject, kind + phase, toB);
				}
			}
			touching = now;
		}

		/// <summary>
		/// The collider under the mouse gets OnMouseEnter as it comes, OnMouseExit as it leaves, OnMouseUp when button 0 is let go.
		/// </summary>
		static void Mouse()
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			BoxCollider2D hit = Boxes().FirstOrDefault(c => Overlap(Corners(c), new[] { p }));
			if (hit != over)
			{
				if (over != null)
					Tell(over.gameObject, "OnMouseExit");
				if (hit != null)
					Tell(hit.gameObject, "OnMouseEnter");
				over = hit;
			}
			// Unity sends OnMouseUp to the collider the button went down on; here it goes to
			// whatever is under the pointer at release.
			if (hit != null && Input.GetMouseButtonUp(0))
				Tell(hit.gameObject, "OnMouseUp");
		}

		static BoxCollider2D[] Boxes()
		{
			return objects.Where(g => g.live && g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled).ToArray();
		}

		static Vector3[] Corners(BoxCollider2D box)
		{
			Vector3 s = box.transform.lossyScale, p = box.transform.position;
			float w = Math.Abs(box.size.x * s.x) / 2, h = Math.Abs(box.size.y * s.y) / 2, z = box.transform.eulerAngles.z;
			return new[] { new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(w, h, 0), new Vector3(-w, h, 0) }
				.Select(c => p + Transform.Turn(c, z)).ToArray();
		}

		/// <summary>
		/// Whether two convex outlines overlap: no edge of either separates them.
		/// </summary>
		static bool Overlap(Vector3[] a, Vector3[] b)
		{
			foreach (Vector3[] shape in new[] { a, b })
				for (int i = 0; i < shape.Length; i++)
				{
					Vector3 edge = shape[(i + 1) % shape.Length] - shape[i];
					Func<Vector3, float> along = p => p.y * edge.x - p.x * edge.y;
					if (a.Max(along) < b.Min(along) || b.Max(along) < a.Min(along))
						return false;
				}
			return true;
		}

		internal static void Tell(GameObject g, string message, object arg = null)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				Send(b, message, arg);
		}

		/// <summary>
		/// Calls the behaviour's method of that name, private or declared on a base class, if its object is live and active.
		/// </summary>
		internal static object Send(MonoBehaviour b, string message, object arg = null)
		{
			if (!b.gameObject.live || !b.gameObject.activeInHierarchy)
				return null;
			if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
			{
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				methods[(b.GetType(), message)] = m;
			}
			return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			// Only WaitForSeconds may be yielded, because Current is cast to it. A yielded null,
			// which Unity takes as a one-frame wait, throws here.
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}
	}

	/// <summary>
	/// This Object has no overloaded ==, so unlike Unity a destroyed object does not compare equal
	/// to null.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies the original's object with its children and components, places it and wakes it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = from.Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return original == from ? copy : copy.components[from.components.IndexOf((Component)original)];
		}

		/// <summary>
		/// Unity removes a destroyed object at the end of the frame and can destroy a single
		/// component. This marks the object and its children dead at once, and the cast throws for
		/// a component.
		/// </summary>
		public static void Destroy(Object o)
		{
			Engine.Drop((GameObject)o);
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		internal bool live = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Wake(this);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.live && g.activeInHierarchy && g.tag == tag);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			g.components = components.Select(c => (Component)c.Clone()).ToList();
			g.components.ForEach(c => c.gameObject = g);
			g.transform = g.GetComponent<Transform>();
			g.transform.children = new List<Transform>();
			g.transform.parent = parent;
			foreach (Transform t in transform.children)
				t.gameObject.Copy(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => gameObject.renderer;
		public Collider2D collider2D => GetComponent<Collider2D>();

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		public void StartCoroutine(string methodName)
		{
			Engine.Run(this, (IEnumerator)Engine.Send(this, methodName));
		}
	}

	/// <summary>
	/// A child keeps its local values and follows its parent's position, z rotation and scale.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent
		{
			get => up;
			set
			{
				// Unlike Unity, setting a new parent leaves this child in the old parent's
				// children list.
				up = value;
				value?.children.Add(this);
			}
		}

		public Vector3 lossyScale => up == null ? localScale : Scale(localScale, up.lossyScale);
		Vector3 upAngle => up == null ? Vector3.zero : new Vector3(0, 0, up.eulerAngles.z);

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + Turn(Scale(localPosition, up.lossyScale), upAngle.z);
			set => localPosition = up == null ? value : Scale(Turn(value - up.position, -upAngle.z), new Vector3(1 / up.lossyScale.x, 1 / up.lossyScale.y, 1 / up.lossyScale.z));
		}

		/// <summary>
		/// Unlike Unity, the angles are not wrapped into 0 to 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get => localEulerAngles + upAngle;
			set => localEulerAngles = value - upAngle;
		}

		public Quaternion rotation
		{
			get => new Quaternion { eulerAngles = eulerAngles };
			set => eulerAngles = value.eulerAngles;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		static Vector3 Scale(Vector3 v, Vector3 s)
		{
			return new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		internal static Vector3 Turn(Vector3 v, float degrees)
		{
			double a = degrees * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
		}
	}
}
