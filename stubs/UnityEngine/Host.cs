// Stand-in of the Unity engine, which no registry serves: the frame loop and what the host program
// drives it with (scenes, input, reports), with time, physics, application and saved values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		const float FrameTime = 0.02f;

		// Scene builders by name, matched regardless of case; each makes its objects in code.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		public static Action<string> Report = text => { };
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;

		internal static readonly HashSet<GameObject> dead = new HashSet<GameObject>();
		internal static string nextScene;
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}

		public static void Load(string scene)
		{
			objects.Clear();
			dead.Clear();
			routines.Clear();
			touching.Clear();
			nextScene = null;
			Report("load " + scene);
			Scenes[scene]();
			foreach (var o in objects.ToArray())
				Send(o, "Awake");
		}

		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (var child in prefab.transform.children)
				Prefab(child.gameObject);
			return prefab;
		}

		// Screen points are in pixels from the top left; Input.mousePosition counts from the bottom left.
		public static void Mouse(float x, float y, bool down)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Input.down = down;
			Input.up = !down;
			Step();
		}

		public static void Key(KeyCode key)
		{
			Input.key = key;
			Step();
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
				Step();
		}

		public static void Step()
		{
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Components<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var body in Components<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			Triggers();
			Each("Update");
			foreach (var r in routines.ToArray())
			{
				if (!objects.Contains(r.owner.gameObject))
					routines.Remove(r);
				else if (Time.time >= r.until)
					Advance(r);
			}
			Each("LateUpdate");
			GUI.Begin();
			Each("OnGUI");
			foreach (var o in dead)
				Remove(o);
			dead.Clear();
			if (nextScene != null)
				Load(nextScene);
			Input.down = Input.up = false;
			Input.key = null;
		}

		static void Remove(GameObject o)
		{
			objects.Remove(o);
			foreach (var child in o.transform.children)
				Remove(child.gameObject);
		}

		internal static List<T> Components<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

		static void Each(string method)
		{
			foreach (var b in Components<MonoBehaviour>().Where(b => b.started))
				Call(b, method);
		}

		internal static void Send(GameObject target, string method, params object[] args)
		{
			foreach (var b in target.components.OfType<MonoBehaviour>().ToArray())
				Call(b, method, args);
		}

		// Finds the method by name, public or not; one that returns IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator body)
				Run(b, body);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { owner = owner, body = body });

		static void Advance(Routine r)
		{
			routines.Remove(r);
			if (!r.body.MoveNext())
				return;
			r.until = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add(r);
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			var clone = new GameObject(source.name);
			clone.transform.parent = parent;
			clone.transform.position = source.transform.position;
			foreach (var c in source.components.Skip(1))
			{
				var copy = (Component)c.Copy();
				copy.gameObject = clone;
				if (copy is Renderer r)
					r.material = (Material)r.material.Copy();
				if (copy is MonoBehaviour b)
					b.started = false;
				clone.components.Add(copy);
			}
			foreach (var child in source.transform.children)
				Clone(child.gameObject, clone.transform);
			return clone;
		}

		// OnTriggerEnter goes to both objects when a body and a trigger start to overlap.
		static void Triggers()
		{
			var colliders = Components<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && (a.rigidbody != null || b.rigidbody != null)
						&& Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					}
				}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup, timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 here, whereas Unity reports the real window or device size. Every
		/// pixel position in the commands and tests assumes these numbers.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down, up;
		internal static KeyCode? key;

		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && down;
		public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && up;
		/// <summary>
		/// True only in the one frame after Host.Key sets it, whereas Unity's GetKey stays true as
		/// long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => Input.key == key;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Host.nextScene = name;

		/// <summary>
		/// Only reports the address here; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Host.Report("open " + url);

		public static void Quit()
		{
			Host.Report("quit");
			Host.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Holds only ints and reaches disk only through Load and Save. Unity's PlayerPrefs also
		/// stores floats and strings and saves by itself.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();

		public static void Load(string path)
		{
			foreach (var pair in File.ReadAllLines(path).Select(line => line.Split('=')))
				values[pair[0]] = int.Parse(pair[1]);
		}

		public static void Save(string path) => File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity);

		// The nearest collider whose box the ray meets.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			// Only the collider is filled in here; Unity's hit also gives the point, normal and
			// distance.
			hit = new RaycastHit();
			foreach (var c in Host.Components<Collider>())
			{
				Vector3 low = c.transform.position - c.size * 0.5f, high = c.transform.position + c.size * 0.5f;
				float enter = 0, exit = distance;
				if (Slab(origin.x, direction.x, low.x, high.x, ref enter, ref exit)
					&& Slab(origin.y, direction.y, low.y, high.y, ref enter, ref exit)
					&& Slab(origin.z, direction.z, low.z, high.z, ref enter, ref exit))
				{
					distance = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		static bool Slab(float origin, float direction, float low, float high, ref float enter, ref float exit)
		{
			if (direction == 0)
				return origin >= low && origin <= high;
			float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}
}
