// Stand-in for what the Unity player does around the scripts: the loaded scene, the frame loop
// with its messages, Invoke timers, coroutines, trigger overlaps, Destroy and level loading
// (World), and the Host side that the example and the tests drive. Host is not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The exceptions thrown by messages, timers and coroutines, logged as errors.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>What Debug.Log printed.</summary>
		public static readonly List<string> Logs = new List<string>();

		public static void Reset()
		{
			World.objects.Clear();
			World.invokes.Clear();
			World.routines.Clear();
			World.scenes.Clear();
			World.doomed.Clear();
			World.touching.Clear();
			World.pendingLoad = null;
			World.time = World.realtime = 0;
			World.frame = 0;
			World.running = false;
			World.level = -1;
			World.levelName = "";
			Time.timeScale = 1;
			Input.Reset();
			PlayerPrefs.Clear();
			AudioListener.volume = 1;
			Random.rng = new System.Random(0);
			Errors.Clear();
			Logs.Clear();
		}

		public static void Scene(string name, Action build) { World.scenes.Add((name, build)); }
		public static void Load(string name) { World.Load(name); }
		public static void Frame() { World.Frame(); }
		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds * 60); i > 0; i--) World.Frame(); }
		public static void Press(KeyCode key) { Input.pending.Add(key); }

		public static void Swipe(Vector2 from, Vector2 to)
		{
			Input.queue.Enqueue(new[] { new Touch { position = from, phase = TouchPhase.Began } });
			Input.queue.Enqueue(new[] { new Touch { position = to, phase = TouchPhase.Moved } });
			Input.queue.Enqueue(new[] { new Touch { position = to, phase = TouchPhase.Ended } });
		}

		/// <summary>An object outside the scene, for Instantiate; children parented to it leave the scene too.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, false);

		/// <summary>
		/// Fills every null public GameObject, Transform or engine component field with a new active
		/// object named after the field. Fields of the project's own script types, and private ones
		/// that the scripts find for themselves, are left for the caller to wire.
		/// </summary>
		public static T Placeholders<T>(T c) where T : Component
		{
			for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type t = f.FieldType;
					if (!f.IsPublic || !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) ||
						typeof(MonoBehaviour).IsAssignableFrom(t) || (Object)f.GetValue(c)) continue;
					var go = new GameObject(f.Name);
					f.SetValue(c, t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : go.Add((Component)Activator.CreateInstance(t)));
				}
			return c;
		}
	}

	internal static class World
	{
		internal class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due, repeat;
			internal Timer(MonoBehaviour owner, string method, float due, float repeat) { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
		}

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal int afterFrame;
			internal float until;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		internal static string pendingLoad, levelName = "";
		internal static int level = -1, frame;
		internal static float time, realtime;
		/// <summary>False while a scene is being built: its messages wait for the next frame.</summary>
		internal static bool running;

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Method(Type type, string name, int args = 0)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		internal static void Error(Exception e)
		{
			Host.Errors.Add(e);
			Console.Error.WriteLine("Error: " + e);
		}

		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length);
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Error(e.InnerException); }
		}

		static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
		static IEnumerable<MonoBehaviour> Scripts(GameObject g) => g.components.OfType<MonoBehaviour>().ToList();

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled) Send(b, "OnEnable");
		}

		internal static void Added(MonoBehaviour b)
		{
			// Scripts added before any frame has run get Awake and OnEnable only at the next
			// Frame. Unity's AddComponent runs them at once.
			if (running && b.gameObject.inScene && b.gameObject.activeInHierarchy) Wake(b);
		}

		internal static void Activated(GameObject g)
		{
			if (!running || !g.inScene) return;
			foreach (GameObject o in Tree(g).ToList())
				if (o.activeInHierarchy)
					foreach (MonoBehaviour b in Scripts(o)) Wake(b);
		}

		internal static void Deactivating(GameObject g)
		{
			foreach (GameObject o in Tree(g).ToList())
				if (o.activeInHierarchy)
					foreach (MonoBehaviour b in Scripts(o))
					{
						if (b.awoken && b.enabled && running) Send(b, "OnDisable");
						routines.RemoveAll(r => r.owner == b);
					}
		}

		/// <summary>Moves a hierarchy into or out of the scene, when it is parented across.</summary>
		internal static void Move(GameObject g, bool scene)
		{
			foreach (GameObject o in Tree(g))
			{
				o.inScene = scene;
				objects.Remove(o);
				if (scene) objects.Add(o);
			}
		}

		internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(src.name) { tag = src.tag, selfActive = src.selfActive };
			map[src] = copy;
			map[src.transform] = copy.transform;
			if (parent != null) copy.transform.Attach(parent);
			copy.transform.localPosition = parent != null ? src.transform.localPosition : src.transform.position;
			copy.transform.localEulerAngles = parent != null ? src.transform.localEulerAngles : src.transform.eulerAngles;
			foreach (Component c in src.components.Skip(1))
				map[c] = copy.Add(c.Copy());
			foreach (Transform child in src.transform.children.ToList())
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Points the copies' references at the copy's own parts, as Instantiate does.</summary>
		internal static void Remap(Dictionary<Object, Object> map)
		{
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(b);
						if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(b, n);
						else if (v is Object[] arr && arr.Any(x => x != null && map.ContainsKey(x)))
						{
							var copy = (Object[])arr.Clone();
							for (int i = 0; i < copy.Length; i++)
								if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
							f.SetValue(b, copy);
						}
					}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e) { Error(e); return false; }
			r.afterFrame = frame;
			// Any yield other than WaitForSeconds, a nested coroutine included, waits one frame
			// only. Unity waits for a nested coroutine to finish.
			r.until = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		internal static void Destroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }

		static void Doom(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) Deactivating(g);
				g.transform.parent?.children.Remove(g.transform);
				foreach (GameObject x in Tree(g).ToList())
				{
					x.destroyed = true;
					objects.Remove(x);
					foreach (Component c in x.components.ToList()) Doom(c);
				}
			}
			else
			{
				((Component)o).gameObject.components.Remove((Component)o);
				o.destroyed = true;
				invokes.RemoveAll(t => t.owner == o);
				routines.RemoveAll(r => r.owner == o);
			}
		}

		internal static void Load(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				Error(new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered"));
				return;
			}
			// The old scene's objects are only flagged destroyed, and their scripts get no
			// OnDisable or OnDestroy. Unity sends both when a scene unloads.
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			touching.Clear();
			doomed.Clear();
			running = false;
			level = index;
			levelName = name;
			scenes[index].build();
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

		static void Pass(string message)
		{
			foreach (MonoBehaviour b in objects.SelectMany(Scripts).ToList())
				if (Live(b))
				{
					if (!b.started) { b.started = true; Send(b, "Start"); if (!Live(b)) continue; }
					Send(b, message);
				}
		}

		internal static void Frame()
		{
			frame++;
			// Real time advances a fixed 1/60 s per frame rather than following the wall clock as
			// in Unity, so a 1 s clip stops reporting playing after 60 frames.
			realtime += 1 / 60f;
			time += Time.deltaTime;
			Input.NextFrame();
			running = true;
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in Scripts(g))
						if (!b.awoken && !b.destroyed) Wake(b);
			foreach (MonoBehaviour b in objects.SelectMany(Scripts).ToList())
				if (Live(b) && !b.started) { b.started = true; Send(b, "Start"); }

			foreach (Timer t in invokes.Where(t => t.due <= time).OrderBy(t => t.due).ToList())
			{
				if (!invokes.Contains(t)) continue;
				if (t.repeat >= 0) t.due += Math.Max(t.repeat, 1e-4f); else invokes.Remove(t);
				if (Method(t.owner.GetType(), t.method) == null) Error(new MissingMethodException(t.owner.GetType().Name, t.method));
				else Send(t.owner, t.method);
			}
			Pass("Update");
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && frame > r.afterFrame && time >= r.until && !Step(r)) routines.Remove(r);
			Pass("LateUpdate");
			// OnGUI is sent once per frame with no GUI events. Unity sends it once per event,
			// layout and repaint included.
			Pass("OnGUI");
			Triggers();
			foreach (Object o in doomed.ToList()) Doom(o);
			doomed.Clear();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				Load(name);
			}
		}

		/// <summary>
		/// Boxes are compared axis-aligned, with rotation ignored, unlike Unity. The strict
		/// comparison means that boxes which only touch do not overlap.
		/// </summary>
		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
			Vector3 s = (a.size + b.size) / 2;
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
		}

		static void Tell(BoxCollider a, BoxCollider b, string message)
		{
			foreach (MonoBehaviour s in Scripts(a.gameObject)) Send(s, message, b);
			foreach (MonoBehaviour s in Scripts(b.gameObject)) Send(s, message, a);
		}

		static void Triggers()
		{
			List<BoxCollider> all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
			// Trigger messages go out with no Rigidbody on either object. Unity needs one on at
			// least one of the pair before it sends them.
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Tell(p.Item1, p.Item2, "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)).ToList()) Tell(p.Item1, p.Item2, "OnTriggerExit");
			touching = now;
		}
	}
}
