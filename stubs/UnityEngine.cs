// Stand-in for the Unity engine: the objects and components the game's scripts use, and Engine, the
// running part that a host drives: scenes, the frame loop, coroutines, keys, contacts and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => ReferenceEquals (a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		public static bool operator != (Object a, Object b) => !(a == b);

		internal Object Clone () => (Object)MemberwiseClone ();

		// Copies a GameObject with its children and components; fields that point inside the copied
		// hierarchy are pointed at the copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation){
			var map = new Dictionary<Object, Object> ();
			// Only a GameObject can be copied here; Unity's Instantiate also clones a component
			// with its object, which throws InvalidCastException in this cast.
			GameObject copy = ((GameObject)original).Copy (null, map);
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour> ()) {
				for (Type t = b.GetType (); t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (b) is Object o && map.TryGetValue (o, out Object c)) {
							f.SetValue (b, c);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy;
		}

		// The scripts destroy and keep only GameObjects.
		public static void Destroy (Object obj){
			// Destruction happens at once, with no OnDisable or OnDestroy; Unity defers it to the
			// end of the frame and sends both.
			var go = (GameObject)obj;
			Engine.Sleep (go);
			go.transform.parent = null;
			foreach (GameObject g in go.Tree ()) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
				Engine.objects.Remove (g);
			}
		}

		public static void DontDestroyOnLoad (Object target) => ((GameObject)target).kept = true;

		public static Object FindObjectOfType (Type type){
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name){
			this.name = name;
			Attach (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value){
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				Engine.Wake (this);
			} else if (was && !value) {
				// Deactivation only stops coroutines; no OnDisable is sent, unlike Unity.
				Engine.Sleep (this);
			}
		}

		void Attach (Component c){
			c.gameObject = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new (){
			T c = new T ();
			Attach (c);
			if (c is MonoBehaviour b && activeInHierarchy && !Engine.loading) {
				Engine.Enable (b);
			}
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// Depth first, on active objects only, as the engine does.
		public T GetComponentInChildren<T> (){
			if (!activeInHierarchy) {
				return default;
			}
			return components.OfType<T> ().Concat (transform.children.Select (t => t.gameObject.GetComponentInChildren<T> ())).FirstOrDefault (c => c != null);
		}

		public static GameObject FindGameObjectWithTag (string tag){
			return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// A method nobody has is skipped silently; Unity's default options log an error when no
		/// receiver is found.
		/// </summary>
		public void SendMessage (string methodName, object value = null){
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Send (b, methodName, value);
			}
		}

		internal IEnumerable<GameObject> Tree () => transform.children.SelectMany (t => t.gameObject.Tree ()).Prepend (this).ToList ();

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> map){
			var copy = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components.Where (c => c != transform)) {
				// MemberwiseClone shares reference fields such as lists between original and copy,
				// whereas Unity deep-copies serialized lists.
				Component n = (Component)c.Clone ();
				if (n is MonoBehaviour b) {
					b.awoken = b.started = false;
					b.routines = new List<Routine> ();
				}
				copy.Attach (n);
				map[c] = n;
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy (copy.transform, map);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable, as Unity's enabled property
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	internal class Routine {
		public IEnumerator steps;
		public float wait;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine> ();

		// Runs to the first yield now; WaitForSeconds waits in scaled time, anything else one frame.
		public void StartCoroutine (IEnumerator routine){
			var r = new Routine { steps = routine };
			routines.Add (r);
			Advance (r);
		}

		void Advance (Routine r){
			if (r.steps.MoveNext ()) {
				// Any other value, a nested IEnumerator included, waits one frame; Unity runs a
				// yielded IEnumerator as a nested coroutine and waits for it.
				r.wait = (r.steps.Current as WaitForSeconds)?.seconds ?? 0;
			} else {
				routines.Remove (r);
			}
		}

		internal void Tick (){
			foreach (Routine r in routines.ToList ()) {
				r.wait -= Time.deltaTime;
				if (routines.Contains (r) && r.wait < 0.0001f) {
					Advance (r);
				}
			}
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Only the parents' positions add up; their rotation and scale, which Unity applies,
			// are ignored.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Keeps the world position, as the engine does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
			}
		}

		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class PolygonCollider2D : Collider2D { }

	public class Collision2D {
		public readonly GameObject gameObject;
		public Transform transform => gameObject.transform;

		internal Collision2D (Collider2D other){
			gameObject = other.gameObject;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		// A force acts for one physics step of 0.02 s on a unit mass.
		public void AddForce (Vector2 force){
			velocity = velocity + force * 0.02f;
		}
	}

	public class Renderer : Behaviour {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class TrailRenderer : Renderer {
		public float time;
	}

	public class ParticleSystem : Component { }

	public class Animator : Behaviour {
		public string state;

		public void CrossFade (string stateName, float transitionDuration){
			state = stateName;
		}
	}

	// An orthographic camera: orthographicSize world units from the centre to the top of the screen.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();

		public Vector3 WorldToScreenPoint (Vector3 position){
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 d = position - transform.position;
			return new Vector3 (Screen.width / 2f + d.x * pixels, Screen.height / 2f + d.y * pixels, d.z);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1920 by 1080, where Unity reports the real window size.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public enum KeyCode { P, R }

	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);

		// The host presses (true) or lets go of (false) a key; GetKeyDown is true in the next frame only.
		public static void SetKey (KeyCode key, bool pressed){
			if (!pressed) {
				held.Remove (key);
			} else if (held.Add (key)) {
				down.Add (key);
			}
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// The result stays below max, while Unity's float Range can return max itself.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Debug {
		public static void Log (object message, Object context = null) => Console.WriteLine (message);
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds){
			this.seconds = seconds;
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName){ }
	}

	public class SerializeField : Attribute { }

	public class Sprite : Object { }

	// The host's part: it registers scenes, steps frames and makes contacts.
	public static class Engine {
		public static float step = 0.02f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static string sceneName = "";
		internal static bool loading;

		// Destroys what is not kept, builds the scene, then wakes what it built.
		internal static void Load (string scene){
			objects.Where (g => !g.kept && g.transform.parent == null).ToList ().ForEach (Object.Destroy);
			int first = objects.Count;
			sceneName = scene;
			loading = true;
			try {
				scenes[scene] ();
			} finally {
				loading = false;
			}
			objects.Skip (first).Where (g => g.transform.parent == null).ToList ().ForEach (Wake);
		}

		internal static void Enable (MonoBehaviour b){
			if (!b.awoken) {
				b.awoken = true;
				Send (b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) {
				Send (b, "OnEnable");
			}
		}

		internal static void Wake (GameObject go){
			if (!loading && go.activeInHierarchy) {
				go.Tree ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ().ForEach (Enable);
			}
		}

		internal static void Sleep (GameObject go){
			foreach (MonoBehaviour b in go.Tree ().SelectMany (g => g.components.OfType<MonoBehaviour> ())) {
				b.routines.Clear ();
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal static void Send (MonoBehaviour b, string name, object value = null){
			if (!methods.TryGetValue ((b.GetType (), name), out MethodInfo m)) {
				methods[(b.GetType (), name)] = m = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}

		static List<MonoBehaviour> Live () => objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		// Checked before each call: an earlier call in the same pass may have deactivated or destroyed it.
		static bool Runs (MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

		// One frame: Start where due, Update, bodies move, coroutines, OnGUI.
		public static void Step (){
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live ()) {
				if (!b.started && Runs (b)) {
					b.started = true;
					Send (b, "Start");
				}
			}
			foreach (MonoBehaviour b in Live ()) {
				if (b.started && Runs (b)) {
					Send (b, "Update");
				}
			}
			// Bodies move after Update and without gravity; Unity runs physics before Update and
			// applies gravity by default.
			foreach (Rigidbody2D body in objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Rigidbody2D> ())) {
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			Live ().ForEach (b => b.Tick ());
			GUI.drawn.Clear ();
			foreach (MonoBehaviour b in Live ()) {
				if (Runs (b)) {
					Send (b, "OnGUI");
				}
			}
			Input.down.Clear ();
			Time.frameCount++;
		}

		public static void Run (float seconds){
			for (int i = (int)Math.Round (seconds / step); i > 0; i--) {
				Step ();
			}
		}

		// Two colliders touch: a trigger message when either is a trigger, else a collision, to both.
		public static void Contact (Collider2D a, Collider2D b){
			// No Rigidbody2D is required here; in Unity a pair of colliders sends these messages
			// only when one of them has a body.
			if (a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
				bool trigger = a.isTrigger || b.isTrigger;
				a.gameObject.SendMessage (trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D (b));
				b.gameObject.SendMessage (trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D (a));
			}
		}

		// Back to a new run: no objects, time and keys as at start-up.
		public static void Reset (){
			objects.Where (g => g.transform.parent == null).ToList ().ForEach (Object.Destroy);
			Time.timeScale = 1;
			Time.time = 0;
			Input.held.Clear ();
			Input.down.Clear ();
			sceneName = "";
		}
	}
}
