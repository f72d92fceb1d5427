// Stand-in for the Unity engine: what src/ and the start call. Having no renderer, it prints each
// change a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool dead;

		public static implicit operator bool(Object o) { return o != null && !o.dead; }

		/// <summary>
		/// Takes effect at once in this stub; Unity delays destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object o) {
			o.dead = true;
			if (o is Component)
				((Component)o).gameObject.components.Remove((Component)o);
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.kept = true;
		}

		/// <summary>
		/// The rotation is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		// The copy's references to the original's parts point at its own.
		public static GameObject Instantiate(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					Object part = f.GetValue(c) as Object;
					if (part != null && map.ContainsKey(part))
						f.SetValue(c, map[part]);
				}
			return copy;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
			copy.transform.position = g.transform.position;
			copy.transform.parent = parent;
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (Component c in g.components.Skip(1)) {
				map[c] = (Component)c.MemberwiseClone();
				copy.components.Add((Component)map[c]);
			}
			foreach (Transform child in g.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return !dead && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value != activeSelf)
				Debug.Log((value ? "shown " : "hidden ") + name);
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return SceneManager.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// Inactive children are searched too here; Unity's default finds components only on active
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T c = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (c == null)
					c = child.GetComponentInChildren<T>();
			return c;
		}
	}

	public class MonoBehaviour : Component {
		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(IEnumerator routine) { SceneManager.Run(this, routine); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			set {
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
			}
		}

		public Transform root { get { return up == null ? this : up.root; } }
		/// <summary>
		/// worldPositionStays is ignored: positions stay in world space, so false does not move the
		/// object as it would in Unity.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) { parent = p; }
		public Transform GetChild(int index) { return children[index]; }
	}

	// A collider is a sphere of this radius around its object.
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;

		internal bool Contains(Vector3 p) {
			Vector3 d = p - transform.position;
			return Vector3.Dot(d, d) < radius * radius;
		}
	}

	public class CharacterController : Component {
		/// <summary>
		/// No collider stops the move in this stub, unlike Unity's controller; only entering a
		/// trigger is reported.
		/// </summary>
		public void Move(Vector3 motion) {
			Vector3 from = transform.position;
			transform.position = from + motion;
			foreach (Collider c in Physics.Colliders())
				if (c.isTrigger && !c.Contains(from) && c.Contains(transform.position))
					foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
						SceneManager.Call(b, "OnTriggerEnter", c);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		internal static Collider[] Colliders() {
			return SceneManager.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			foreach (Collider c in Colliders()) {
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction), miss = Vector3.Dot(to, to) - along * along;
				float enter = along - (float)Math.Sqrt(c.radius * c.radius - miss);
				if (miss < c.radius * c.radius && enter >= 0 && enter <= maxDistance) {
					maxDistance = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class Animator : Component {
		static Dictionary<int, string> names = new Dictionary<int, string>();

		public static int StringToHash(string name) {
			names[name.GetHashCode()] = name;
			return name.GetHashCode();
		}

		public void SetTrigger(int id) { Debug.Log(gameObject.name + " trigger " + names[id]); }
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, isPlaying;

		public void Play() { isPlaying = true; Say("played"); }
		public void Pause() { isPlaying = false; Say("paused"); }
		public void Stop() { isPlaying = false; Say("stopped"); }
		void Say(string what) { Debug.Log("sound " + (clip ? clip.name : gameObject.name) + " " + what); }
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
	}

	public static class Resources {
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return LoadAll<T>(path).FirstOrDefault(); }

		public static T[] LoadAll<T>(string path) where T : Object {
			return assets.Where(a => a.Key == path || a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which saves them to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return HasKey(key) ? (int)prefs[key] : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return HasKey(key) ? (string)prefs[key] : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel(int index) { SceneManager.next = index; }
		public static void OpenURL(string url) { Debug.Log("open " + url); }
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Downloads at once; a coroutine that yields it goes on in the next frame.
	public class WWW {
		public string text = "";
		public Texture texture;

		public WWW(string url) {
			try {
				text = new HttpClient().GetStringAsync(url).Result;
				texture = new Texture { name = url };
			} catch (Exception) {
			}
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.05 s here; Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.05f;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir) {
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf {
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns a zero vector.
		/// </summary>
		public Vector3 normalized { get { return this * (float)(1 / Math.Sqrt(Dot(this, this))); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator * (Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
		public float lineSpacing;
	}

	public class Image : Component {
		Sprite shown;

		public Sprite sprite {
			get { return shown; }
			// A null sprite throws here on value.name; Unity accepts null.
			set { shown = value; Debug.Log(gameObject.name + " shows " + value.name); }
		}
	}

	public class RawImage : Component {
		public Texture texture;
	}

	public class ScrollRect : Component {
		public Vector2 normalizedPosition;
	}
}

namespace UnityEngine.SceneManagement {

	// The scene's objects, its frames and its loads.
	public static class SceneManager {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<int> build;
		internal static int next = -1;
		static int frame;
		static HashSet<MonoBehaviour> awake = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int until;
		}

		public static void Frame() {
			frame++;
			Wake();
			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (b && started.Add(b))
					Call(b, "Start");
			foreach (MonoBehaviour b in live)
				if (b && b.gameObject.activeInHierarchy)
					Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (frame >= r.until)
					Step(r);
			if (next >= 0)
				Load();
		}

		static void Load() {
			Application.loadedLevel = next;
			next = -1;
			foreach (GameObject g in objects)
				g.dead = !g.transform.root.gameObject.kept;
			objects.RemoveAll(g => g.dead);
			Debug.Log("level " + Application.loadedLevel + " loaded");
			build(Application.loadedLevel);
			Wake();
		}

		static void Wake() {
			foreach (MonoBehaviour b in Behaviours())
				if (b && awake.Add(b))
					Call(b, "Awake");
		}

		static MonoBehaviour[] Behaviours() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
		}

		// Lifecycle methods are private, so they are found by name.
		internal static void Call(MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null)
					m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			bool more = false;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
			}
			WaitForSeconds wait = more ? r.steps.Current as WaitForSeconds : null;
			// Waits round to whole frames, so WaitForSeconds(4) resumes 80 frames later; Unity
			// resumes on the first frame after the time has passed.
			r.until = frame + (wait == null ? 1 : (int)Math.Round(wait.seconds / Time.deltaTime));
			if (!more)
				routines.Remove(r);
		}
	}
}
