// Stand-in for the part of the Unity player that a host plays here: not Unity's API. It holds the
// levels and the running level's objects, runs frames in Unity's order, takes the host's input and
// collisions, and keeps what was drawn, heard and asked for (level loads, addresses, ads, quitting).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> events = new List<string>();
		public static readonly List<string> sounds = new List<string>();
		public static readonly List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();
		public static bool quit;

		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		internal static double time;
		internal static int loaded = -1, pending = -1;
		internal static bool tapped;
		internal static float tapX, tapY;

		// Levels are added in build order; build makes the level's objects as its scene holds them.
		public static void AddLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void UsePrefs(string file) { PlayerPrefs.Open(file); }

		// Takes the object and its children out of the running level, to be cloned by Instantiate.
		public static void MakePrefab(GameObject prefab)
		{
			prefab.inLevel = false;
			objects.Remove(prefab);
			for (int i = 0; i < prefab.transform.childCount; i++)
				MakePrefab(prefab.transform.GetChild(i).gameObject);
		}

		// For tests: no level, no input, no saved values, and a seeded Random so that runs repeat.
		public static void Reset()
		{
			pending = -1;
			Unload();
			loaded = -1;
			levels.Clear();
			events.Clear();
			sounds.Clear();
			drawn.Clear();
			held.Clear();
			pressed.Clear();
			released.Clear();
			quit = tapped = false;
			time = 0;
			Time.timeScale = 1;
			Input.acceleration = Vector3.zero;
			Random.generator = new System.Random(1);
			PlayerPrefs.Open(null);
		}

		public static void Press(KeyCode key) { pressed.Add(key); }
		public static void Release(KeyCode key) { released.Add(key); }

		// A tap at a screen point, in pixels from the top left, for the next OnGUI pass.
		public static void Tap(float x, float y)
		{
			tapped = true;
			tapX = x;
			tapY = y;
		}

		// Where either collider is a trigger both get OnTriggerEnter, else both get OnCollisionEnter.
		public static void Collide(GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null)
				throw new ArgumentException("both objects need a Collider");
			if (ca.isTrigger || cb.isTrigger)
			{
				SendAll(a, "OnTriggerEnter", cb);
				SendAll(b, "OnTriggerEnter", ca);
			}
			else
			{
				SendAll(a, "OnCollisionEnter", Contact(a, b));
				SendAll(b, "OnCollisionEnter", Contact(b, a));
			}
		}

		static Collision Contact(GameObject self, GameObject other)
		{
			Vector3 normal = self.transform.position - other.transform.position;
			normal.Normalize();
			if (normal.sqrMagnitude == 0)
				normal = Vector3.up;
			ContactPoint contact = new ContactPoint { point = (self.transform.position + other.transform.position) * 0.5f, normal = normal };
			return new Collision { gameObject = other, contacts = new[] { contact } };
		}

		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			down = pressed;
			up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
			// A key let go this frame is no longer held, unless it was also pressed this frame.
			held.UnionWith(down);
			held.ExceptWith(up.Except(down));

			// Objects turned on during Start get their own Start in the same frame.
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour b in Behaviours())
					if (b.live && !b.started)
					{
						b.started = again = true;
						Send(b, "Start");
					}
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b.live && b.started)
					Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner.gameObject.inLevel || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (time + 1e-6 >= c.until)
					Step(c);

			drawn.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (b.live && b.started)
					Send(b, "OnGUI");
			tapped = false;
			foreach (GameObject o in objects)
			{
				GUIText text = o.guiText;
				if (text != null && text.enabled && o.activeInHierarchy)
					Draw("text", text.text, new Rect(o.transform.position.x * Screen.width, (1 - o.transform.position.y) * Screen.height, 0, 0));
			}

			foreach (KeyValuePair<GameObject, double> d in destroys.ToArray())
				if (time + 1e-6 >= d.Value)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			held.ExceptWith(up);
			LoadPending();
		}

		// Destroys the running level's objects and builds the level that LoadLevel asked for.
		public static void LoadPending()
		{
			if (pending < 0)
				return;
			int index = pending;
			pending = -1;
			Unload();
			loaded = index;
			events.Add("level " + levels[index].Key);
			levels[index].Value();
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null)
					Notify(o);
		}

		static void Unload()
		{
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null)
					DestroyNow(o);
			destroys.Clear();
			coroutines.Clear();
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

		internal static void Draw(string kind, string text, Rect rect) { drawn.Add(new KeyValuePair<string, Rect>(kind + " " + text, rect)); }

		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Log(e, c.owner, "coroutine"); more = false; }
			if (!more)
				coroutines.Remove(c);
			else
				c.until = time + (c.routine.Current is WaitForSeconds ? ((WaitForSeconds)c.routine.Current).seconds : 0);
		}

		// Sends OnEnable or OnDisable to each script below root whose live state has changed.
		internal static void Notify(GameObject root)
		{
			foreach (MonoBehaviour b in root.components.OfType<MonoBehaviour>().ToArray())
				if (b.live != b.notified)
				{
					b.notified = b.live;
					Send(b, b.live ? "OnEnable" : "OnDisable");
				}
			for (int i = 0; i < root.transform.childCount; i++)
				Notify(root.transform.GetChild(i).gameObject);
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject clone = new GameObject(original.name) { tag = original.tag, active = original.active };
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Skip(1))
				clone.components.Add(c.CopyTo(clone));
			for (int i = 0; i < original.transform.childCount; i++)
				Clone(original.transform.GetChild(i).gameObject, clone.transform);
			return clone;
		}

		static void DestroyNow(GameObject o)
		{
			if (!o.inLevel)
				return;
			o.transform.parent = null;
			MakePrefab(o);
			Notify(o);
			foreach (MonoBehaviour b in Below(o))
				Send(b, "OnDestroy");
		}

		static IEnumerable<MonoBehaviour> Below(GameObject o)
		{
			IEnumerable<MonoBehaviour> mine = o.components.OfType<MonoBehaviour>();
			for (int i = 0; i < o.transform.childCount; i++)
				mine = mine.Concat(Below(o.transform.GetChild(i).gameObject));
			return mine.ToList();
		}

		static void SendAll(GameObject o, string message, object argument)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
				Send(b, message, argument);
		}

		// Messages are found by name, private ones too; an exception is logged and the game goes on.
		static void Send(MonoBehaviour b, string message, object argument = null)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException e) { Log(e.InnerException, b, message); }
		}

		static void Log(Exception e, MonoBehaviour b, string where)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + "." + where + ")");
		}
	}
}
