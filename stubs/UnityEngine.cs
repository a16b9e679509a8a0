// Stand-in for the Unity engine (UnityEngine), which can't be had here: the members that the game's
// scripts call, the lifecycle a loaded scene gives them, and Engine, which plays frames on its own
// clock. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool destroyed;

		/// <summary>
		/// Copies the whole tree with its components. Fields that point inside the tree point at
		/// the copy.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = Copy (original, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) {
					continue;
				}
				for (Type t = pair.Key.GetType (); t != typeof (MonoBehaviour) && t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (pair.Key);
						f.SetValue (pair.Value, v is Object o && map.TryGetValue (o, out Object mine) ? mine : v);
					}
				}
			}
			if (copy.activeSelf) {
				copy.Switch (true);
			}
			return copy;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (original.name);
			copy.activeSelf = original.activeSelf;
			copy.transform.localScale = original.transform.localScale;
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					map [c] = copy.Attach ((Component)Activator.CreateInstance (c.GetType ()));
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, map).transform.SetParent (copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Carried out at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.destroys.Add (obj);
		}

		internal virtual void Kill () {
			destroyed = true;
		}

		// A destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			bool aGone = (object)a == null || a.destroyed, bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone == bGone : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object o && this == o;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal void Call (string method) {
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class MonoBehaviour : Component {

		internal bool awoken, enabledNow, startQueued;

		/// <summary>
		/// Runs to the first yield at once; Engine resumes it. It stops when its object is destroyed.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Begin (false, gameObject, routine);
		}

		internal void Enable () {
			if (enabledNow) {
				return;
			}
			enabledNow = true;
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			Call ("OnEnable");
			if (!startQueued) {
				startQueued = true;
				Engine.starts.Add (this);
			}
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component> ();

		public Transform transform { get; }

		public bool activeSelf { get; internal set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = (Transform)Attach (new Transform ());
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		/// <summary>
		/// On an active object the component gets Awake and OnEnable at once, else when it
		/// becomes active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = (T)Attach (new T ());
			if (activeInHierarchy && c is MonoBehaviour m) {
				m.Enable ();
			}
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return null;
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Switch (!was);
			}
		}

		// Enables or disables the components of this object and of its active children.
		internal void Switch (bool on) {
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour m) {
					if (on) {
						m.Enable ();
					} else {
						m.enabledNow = false;
					}
				}
			}
			foreach (Transform child in transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					child.gameObject.Switch (on);
				}
			}
		}

		internal override void Kill () {
			destroyed = true;
			foreach (Component c in components) {
				c.destroyed = true;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Kill ();
			}
		}
	}

	public class Transform : Component {

		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();

		internal Transform () {
		}

		public Transform parent { get; private set; }

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public void SetParent (Transform p) {
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}
	}

	public struct Color {

		public float r, g, b, a;

		Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color white {
			get { return new Color (1, 1, 1); }
		}

		public static Color HSVToRGB (float H, float S, float V) {
			float h = (H - (float)Math.Floor (H)) * 6, f = h - (int)h;
			float p = V * (1 - S), q = V * (1 - S * f), t = V * (1 - S * (1 - f));
			switch ((int)h) {
			case 0: return new Color (V, t, p);
			case 1: return new Color (q, V, p);
			case 2: return new Color (p, V, t);
			case 3: return new Color (p, q, V);
			case 4: return new Color (t, p, V);
			default: return new Color (V, p, q);
			}
		}
	}

	// A blank placeholder: there is no art here.
	public class Sprite : Object {
	}

	public class AudioSource : Component {

		// The sound device's stand-in: it only notes that it played.
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Kept in memory. A missing key reads 0 or "".
	/// </summary>
	public static class PlayerPrefs {

		static Dictionary<string, object> store = new Dictionary<string, object> ();

		public static bool HasKey (string key) {
			return store.ContainsKey (key);
		}

		public static int GetInt (string key) {
			return store.TryGetValue (key, out object v) && v is int i ? i : 0;
		}

		public static void SetInt (string key, int value) {
			store [key] = value;
		}

		public static string GetString (string key) {
			return store.TryGetValue (key, out object v) && v is string s ? s : string.Empty;
		}

		public static void SetString (string key, string value) {
			store [key] = value;
		}

		public static void DeleteAll () {
			store.Clear ();
		}
	}

	/// <summary>
	/// The stand-in's own frame player (no Unity name): frames of 0.02 s on its own clock.
	/// </summary>
	public static class Engine {

		class Routine {
			internal GameObject owner;
			internal IEnumerator body;
			internal float wake;
		}

		static int frames;
		internal static List<MonoBehaviour> starts = new List<MonoBehaviour> ();
		internal static List<Object> destroys = new List<Object> ();
		static List<Routine> coroutines = new List<Routine> (), tweens = new List<Routine> ();

		internal static float time {
			get { return frames * 0.02f; }
		}

		/// <summary>
		/// Each frame: pending Starts, coroutines whose wait is over, tweens, then deferred Destroys.
		/// </summary>
		public static void Run (float seconds) {
			for (int end = frames + (int)Math.Round (seconds / 0.02f); frames < end; ) {
				frames++;
				MonoBehaviour[] started = starts.ToArray ();
				starts.Clear ();
				foreach (MonoBehaviour m in started) {
					if (m != null) {
						m.Call ("Start");
					}
				}
				Step (coroutines);
				Step (tweens);
				Object[] gone = destroys.ToArray ();
				destroys.Clear ();
				foreach (Object o in gone) {
					if (o is GameObject go) {
						go.transform.SetParent (null);
					}
					o.Kill ();
				}
			}
		}

		internal static void Begin (bool tween, GameObject owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Advance (r)) {
				(tween ? tweens : coroutines).Add (r);
			}
		}

		// Runs to the next yield: null waits a frame, WaitForSeconds its time.
		static bool Advance (Routine r) {
			if (!r.body.MoveNext ()) {
				return false;
			}
			r.wake = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		static void Step (List<Routine> list) {
			foreach (Routine r in list.ToArray ()) {
				if (r.owner == null || time >= r.wake - 0.001f && !Advance (r)) {
					list.Remove (r);
				}
			}
		}
	}
}
