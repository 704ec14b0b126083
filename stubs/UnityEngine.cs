// Stand-in for the Unity engine (UnityEngine): a plain stand-in, not the engine. It holds only the
// members that the game's scripts, the other stand-ins and the example host call. There is no
// renderer, sound or device: the host runs each frame with Application.RunFrame (), feeds Input,
// and registers the scenes (Application.scenes) and the prefabs (Resources.Add) that it builds in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 back => new Vector3 (0, 0, -1);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		/// <summary>
		/// Ignores both arguments and returns the default quaternion, unlike Unity, which builds a
		/// rotation of angle degrees about axis.
		/// </summary>
		public static Quaternion AngleAxis (float angle, Vector3 axis) => new Quaternion ();
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString () => $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool (Object o) => o is not null && !o.destroyed;

		public static void Destroy (Object obj, float t = 0) => Application.destroys.Add ((obj, Time.time + t));

		/// <summary>
		/// Copies only the root object's components and their fields and ignores the rotation,
		/// while Unity also clones the children and applies the rotation.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject (from.name + "(Clone)") { tag = from.tag };
			copy.transform.localScale = from.transform.localScale;
			copy.transform.position = position;
			foreach (var c in from.comps.Skip (1)) {
				var n = copy.Add (c.GetType ());
				for (var t = c.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue (n, f.GetValue (c));
			}
			return copy;
		}

		public static Object FindObjectOfType (Type type) =>
			GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.comps).FirstOrDefault (type.IsInstanceOfType);

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public GUITexture guiTexture => gameObject.guiTexture;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponentsInChildren<T> () => gameObject.Tree ().SelectMany (g => g.comps).OfType<T> ().ToArray ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, 0);
		public void InvokeRepeating (string methodName, float time, float repeatRate) =>
			Application.invokes.Add (new Application.Call { target = this, method = methodName, at = Time.time + time, every = repeatRate });
		public static void print (object message) => Debug.Log (message);

		// Calls the named method, whatever its access, as the engine does; a script's exception is logged.
		internal void Call (string methodName, object value = null)
		{
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log ("Exception in " + GetType () + "." + methodName + ": " + e.InnerException);
			}
		}
	}

	public class GameObject : Object
	{
		// Every object of the loaded scene, active or not, children too; prefabs are not in it.
		public static List<GameObject> all = new List<GameObject> ();
		internal List<Component> comps = new List<Component> ();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Add (typeof (Transform));
			foreach (var t in components)
				Add (t);
			all.Add (this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)comps [0];
		public GUITexture guiTexture => GetComponent<GUITexture> ();
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only flips the flag, while Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) => active = value;

		internal Component Add (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			comps.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component => (T)Add (typeof (T));
		public T GetComponent<T> () => comps.OfType<T> ().FirstOrDefault ();

		// This object and its descendants; with activeOnly, inactive ones and theirs are passed over.
		internal IEnumerable<GameObject> Tree (bool activeOnly = true) =>
			new[] { this }.Concat (transform.children.Select (t => t.gameObject).Where (g => g.active || !activeOnly).SelectMany (g => g.Tree (activeOnly)));

		public static GameObject FindWithTag (string tag) => all.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag (tag);

		/// <summary>
		/// When no script has the method nothing happens, while Unity's default SendMessage logs an
		/// error for a message with no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var b in comps.OfType<MonoBehaviour> ().ToList ())
				b.Call (methodName, value);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1), eulerAngles;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		/// <summary>
		/// Adds only the parent's position, unlike Unity, which also applies the parent's rotation
		/// and scale.
		/// </summary>
		public Vector3 position {
			get => parent is null ? localPosition : parent.position + localPosition;
			set => localPosition = parent is null ? value : value - parent.position;
		}

		public void Rotate (Vector3 eulers) => eulerAngles = eulerAngles + eulers;
	}

	// A box of size around the object's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);

		// The transform's position is in screen fractions, its scale a fraction of the screen's size.
		public Rect GetScreenRect ()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			return new Rect (p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y, s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Debug.Log ("(sound " + clip?.name + " at " + position + ")");
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => GameObject.all.Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c is not null);

		// Orthographic: orthographicSize is half the screen's height in world units.
		public Ray ScreenPointToRay (Vector3 p)
		{
			float unit = orthographicSize * 2 / Screen.height;
			var c = transform.position;
			return new Ray { origin = new Vector3 (c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z) };
		}
	}

	public static class Physics
	{
		// The nearest active collider whose box holds the ray's x and y.
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			// The ray's direction plays no part, and any box holding its x and y can be hit,
			// unlike Unity, which casts along the ray.
			hit = new RaycastHit { collider = GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.comps.OfType<Collider> ())
				.Where (c => Math.Abs (c.transform.position.x - ray.origin.x) <= c.size.x / 2 && Math.Abs (c.transform.position.y - ray.origin.y) <= c.size.y / 2)
				.OrderBy (c => c.transform.position.z).FirstOrDefault () };
			return hit.collider is not null;
		}
	}

	// The host sets the pointer and the one-frame flags; the frame clears the flags.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode? keyDown;
		/// <summary>
		/// The button argument is ignored, so every button reads as pressed together, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => mouseDown;
		public static bool GetMouseButtonUp (int button) => mouseUp;
		public static bool GetKeyDown (KeyCode key) => keyDown == key;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		public static int GetInt (string key) => values.TryGetValue (key, out var v) && v is int i ? i : 0;
		public static string GetString (string key) => values.TryGetValue (key, out var v) && v is string s ? s : "";
		public static void SetInt (string key, int value) => values [key] = value;
		public static void SetString (string key, string value) => values [key] = value;
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void DeleteAll () => values.Clear ();
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static void SetResolution (int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		// The host's prefabs: an asset, not an object of the scene.
		public static void Add (string path, GameObject prefab)
		{
			GameObject.all.Remove (prefab);
			assets [path] = prefab;
		}
		public static Object Load (string path) => assets.GetValueOrDefault (path);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		internal class Call { public MonoBehaviour target; public string method; public float at, every; }
		internal static List<Call> invokes = new List<Call> ();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)> ();
		// The host's scene builders by name: engine scene files are not written.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string loadedLevelName;
		static string pending;
		static int frames;

		public static void LoadLevel (string name) => pending = name;

		// The host's start: every object goes, kept ones too, and the named scene loads at once.
		public static void Restart (string name)
		{
			foreach (var g in GameObject.all)
				g.kept = false;
			Load (name);
		}

		static void Load (string name)
		{
			if (!scenes.TryGetValue (name, out var build)) {
				Debug.Log ("Error: level '" + name + "' is not a scene of this build");
				return;
			}
			foreach (var g in GameObject.all.ToList ())
				if (!Root (g).kept)
					Kill (g);
			loadedLevelName = name;
			Debug.Log ("== scene " + name);
			build ();
		}

		static GameObject Root (GameObject g) => g.transform.parent is null ? g : Root (g.transform.parent.gameObject);

		static void Kill (Object obj)
		{
			if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.comps.Remove (c);
			} else foreach (var g in ((GameObject)obj).Tree (false).ToList ()) {
				g.destroyed = true;
				g.comps.ForEach (k => k.destroyed = true);
				GameObject.all.Remove (g);
			}
		}

		internal static bool Due (float at) => at <= Time.time + 1e-4f;

		// One frame: Awake, Start, Update, due Invokes and Destroys, then the clock, input and a pending load.
		public static void RunFrame ()
		{
			var live = GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.comps).OfType<MonoBehaviour> ().ToList ();
			bool Runs (MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			// Awake waits for the next frame here, while Unity calls it as soon as an active
			// object or component is created.
			foreach (var b in live.Where (b => !b.awake)) {
				b.awake = true;
				b.Call ("Awake");
			}
			foreach (var b in live.Where (b => !b.started && Runs (b))) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (var b in live.Where (b => b.started && Runs (b)))
				b.Call ("Update");
			foreach (var c in invokes.ToList ()) {
				if (c.target.destroyed)
					invokes.Remove (c);
				else if (Due (c.at)) {
					if (c.every > 0)
						c.at += c.every;
					else
						invokes.Remove (c);
					c.target.Call (c.method);
				}
			}
			foreach (var d in destroys.Where (d => Due (d.at)).ToList ()) {
				destroys.Remove (d);
				Kill (d.obj);
			}
			Time.time = ++frames / 30f;
			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = null;
			if (pending != null) {
				var name = pending;
				pending = null;
				Load (name);
			}
		}
	}
}
