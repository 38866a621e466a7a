// Stand-in for the Unity engine's API (namespace UnityEngine), not Unity itself: only the types and
// members that src/ calls, each doing its work in plain C#. Nothing is rendered and there is no
// physics; Engine.cs runs the frames and plays the part of the scene, the screen and the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Notify(clone);
			return clone;
		}

		// The object and its children go at the end of the frame that is t seconds of game time away.
		public static void Destroy(Object obj, float t = 0)
		{
			// Only GameObjects can be destroyed in this stub: passing a component fails the cast,
			// whereas Unity removes just that component.
			Engine.destroys.Add(new KeyValuePair<GameObject, double>((GameObject)obj, Engine.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, inLevel = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.Notify(this);
		}

		/// <summary>
		/// The name is matched whole; Unity also reads a '/' in it as a path through parents.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
				b.started = b.notified = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { on = value; Engine.Notify(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started, notified;

		internal bool live { get { return gameObject.inLevel && gameObject.activeInHierarchy && enabled; } }

		// Runs the routine to its first yield; Engine resumes it each frame once its wait is over.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		// Unity writes this to its log, not to the screen.
		public static void print(object message) { Console.Error.WriteLine(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double until;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// A new parent keeps the object where it stands in the world.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Both move and turn about the object's own axes, as Unity's default Space.Self does.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		public int[] triangles;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// A disabled source plays nothing; what is heard is kept for the host to show.
		public void PlayOneShot(AudioClip clip)
		{
			if (enabled && gameObject.activeInHierarchy)
				Engine.sounds.Add(gameObject.name + ": " + clip.name);
		}

		/// <summary>
		/// Does nothing in this stub; in Unity it stops what the source is playing.
		/// </summary>
		public void Stop() { }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public sealed class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public void Normalize()
		{
			float m = (float)Math.Sqrt(sqrMagnitude);
			this = m > 1e-5f ? this * (1 / m) : zero;
		}

		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt((a - b).sqrMagnitude); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		// Unity turns about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			from.Normalize();
			to.Normalize();
			float dot = from.x * to.x + from.y * to.y + from.z * to.z;
			if (dot < -0.9999f)
				return new Quaternion(1, 0, 0, 0); // half a turn about x, which is square to up, the one "from" that src/ passes
			Quaternion q = new Quaternion(from.y * to.z - from.z * to.y, from.z * to.x - from.x * to.z, from.x * to.y - from.y * to.x, 1 + dot);
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();

		public static int Range(int min, int max) { return generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		internal bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
		/// <summary>
		/// Prints position and size as '(640,312 120x120)', not in Unity's labelled form.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0} {2:0}x{3:0})", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public enum FontStyle { Normal, Bold }

	public enum KeyCode { Escape, LeftArrow, RightArrow, Mouse0 }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();

		// A style named by a string, such as "label", which draws a button as its texture alone.
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	// Records what each OnGUI pass draws instead of drawing it; a tap makes the first button under it fire.
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { Engine.Draw("texture", image.name, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("label", text, position); }

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Engine.Draw("button", image.name, position);
			if (!Engine.tapped || !position.Contains(Engine.tapX, Engine.tapY))
				return false;
			Engine.tapped = false;
			return true;
		}
	}

	// A phone held landscape.
	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Input
	{
		// The phone's tilt, set by the host.
		public static Vector3 acceleration;

		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Engine.up.Contains(key); }
		/// <summary>
		/// Mouse buttons are read as KeyCode values from Mouse0 on, so only button 0 has a key here
		/// and the host presses it with 'key Mouse0'; Unity reads the mouse itself.
		/// </summary>
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loaded; } }

		public static void LoadLevel(int index) { Engine.pending = index; }

		public static void LoadLevel(string name)
		{
			int index = Engine.levels.FindIndex(l => l.Key == name);
			if (index < 0)
				Console.Error.WriteLine("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				LoadLevel(index);
		}

		// Both are left to the host, which prints them; Quit ends the host's program.
		public static void Quit()
		{
			Engine.events.Add("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Engine.events.Add("open " + url); }
	}

	// Kept in memory, and in a plain key=value file once the host names one.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static int GetInt(string key)
		{
			int value;
			return values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static float GetFloat(string key)
		{
			float value;
			return values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		static void Set(string key, string value)
		{
			// Writes the whole file on every change; Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			if (values.ContainsKey(key) && values[key] == value)
				return;
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
