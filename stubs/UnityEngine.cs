// Stand-in for the Unity engine's object model and player loop (UnityEngine): game objects, components,
// transforms, scripts, frames, input, GUI events, physics raycasts and PlayerPrefs. The engine isn't on
// this machine; this keeps only what the project's scripts and the example host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object is false and equals null.
		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { bool aa = a, bb = b; return (aa || bb) ? ReferenceEquals (a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object other ? this == other : base.Equals (o); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public readonly Transform transform;

		public GameObject (string name, params Type[] types) {
			this.name = name;
			transform = types.Contains (typeof(RectTransform)) ? new RectTransform () : new Transform ();
			Attach (transform);
			all.Add (this);
			foreach (Type type in types.Where (t => t != typeof(RectTransform)))
				AddComponent (type);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		void Attach (Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			if (PlayerLoop.running && c is MonoBehaviour)
				PlayerLoop.Call (c, "Awake");
			return c;
		}

		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : class { return components.OfType<T> ().ToArray (); }

		// Looks at this object, then its children, depth first.
		public T GetComponentInChildren<T> () where T : class {
			return GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		/// <summary>
		/// Finds an active object by name, or by a '/' path of names that ends at it.
		/// </summary>
		public static GameObject Find (string path) { return Find (path, true); }

		internal static GameObject Find (string path, bool activeOnly) {
			string[] names = path.Split ('/');
			return all.FirstOrDefault (o => (!activeOnly || o.activeInHierarchy) && o.EndsWith (names, names.Length - 1));
		}

		bool EndsWith (string[] names, int last) {
			if (name != names[last])
				return false;
			return last == 0 || (transform.parent && transform.parent.gameObject.EndsWith (names, last - 1));
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every script of this object, as a native
		/// message does.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				MethodInfo m = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null)
					continue;
				received = true;
				m.Invoke (script, m.GetParameters ().Length == 0 ? null : new[] { value });
			}
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T> (); }
	}

	/// <summary>
	/// Position and rotation, local to the parent and in the world. Scale is kept but does not reach
	/// the children.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value)
					value.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse (parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse (parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		/// <summary>
		/// Turns position and rotation by angle degrees about a world axis through point.
		/// </summary>
		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault (c => c.gameObject.name == name);
		}
	}

	public class RectTransform : Transform {
		public Rect rect;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) {
			PlayerLoop.invokes.Add (new PlayerLoop.Invocation { target = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke (string methodName) {
			PlayerLoop.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	/// <summary>
	/// The engine's frame loop as the host drives it: Awake when the scene starts, Start before a
	/// script's first Update, then each frame Update, due Invoke calls and OnGUI once for each input
	/// event. Input pressed for a frame lasts that frame.
	/// </summary>
	public static class PlayerLoop {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		internal static bool running;
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly HashSet<string> pressed = new HashSet<string> ();
		static readonly List<Event> events = new List<Event> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// Unloads the scene: every object is destroyed, with OnDestroy on its scripts.
		/// </summary>
		public static void Reset () {
			foreach (MonoBehaviour script in Scripts (false))
				Call (script, "OnDestroy");
			foreach (GameObject o in GameObject.all) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			GameObject.all.Clear ();
			invokes.Clear ();
			pressed.Clear ();
			events.Clear ();
			Time.time = 0;
			running = false;
		}

		// The host's look-up: as GameObject.Find, inactive objects too.
		public static GameObject Find (string path) { return GameObject.Find (path, false); }

		public static void StartScene () {
			running = true;
			foreach (MonoBehaviour script in Scripts (true))
				Call (script, "Awake");
		}

		public static void Press (string what) { pressed.Add (what); }
		public static void Queue (EventType type, Vector2 mousePosition) { events.Add (new Event { type = type, mousePosition = mousePosition }); }

		public static void Frame () {
			Time.deltaTime = 1 / 60f;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts (true).Where (s => !s.started)) {
				script.started = true;
				Call (script, "Start");
			}
			foreach (MonoBehaviour script in Scripts (true).Where (s => s.started))
				Call (script, "Update");
			foreach (Invocation due in invokes.Where (i => i.due <= Time.time).ToList ()) {
				invokes.Remove (due);
				Call (due.target, due.method);
			}
			foreach (Event e in events) {
				Event.current = e;
				foreach (MonoBehaviour script in Scripts (true).Where (s => s.started))
					Call (script, "OnGUI");
				Event.current = null;
			}
			events.Clear ();
			pressed.Clear ();
		}

		static List<MonoBehaviour> Scripts (bool activeOnly) {
			return GameObject.all.Where (o => !activeOnly || o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static void Call (Component script, string method) {
			(Type, string) key = (script.GetType (), method);
			if (!messages.TryGetValue (key, out MethodInfo m))
				messages[key] = m = key.Item1.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				m?.Invoke (script, null);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode {
		G,
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return PlayerLoop.pressed.Contains (key.ToString ()); }
	}

	public enum EventType {
		MouseDown,
		MouseUp,
		MouseDrag,
	}

	public class Event {
		public static Event current;
		public EventType type;
		public Vector2 mousePosition;
	}

	public static class GUI {
		/// <summary>
		/// True when the current event is a click (mouse down) inside the button.
		/// </summary>
		public static bool Button (Rect position, string text) {
			return Event.current != null && Event.current.type == EventType.MouseDown && position.Contains (Event.current.mousePosition);
		}
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public enum RuntimePlatform {
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
	}

	/// <summary>
	/// Strings kept from one start to the next in a small JSON file at path, set by the host.
	/// </summary>
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		public static string path {
			get { return file; }
			set {
				file = value;
				values = File.Exists (value) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (value)) : new Dictionary<string, string> ();
			}
		}

		public static string GetString (string key, string defaultValue) { return values.TryGetValue (key, out string v) ? v : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; Save (); }
		public static void DeleteKey (string key) { values.Remove (key); Save (); }
		public static void DeleteAll () { values.Clear (); Save (); }

		static void Save () {
			if (file != null)
				File.WriteAllText (file, JsonSerializer.Serialize (values));
		}
	}

	public struct LayerMask {
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "left camera", "right camera" };

		public static int NameToLayer (string layerName) { return Array.IndexOf (layers, layerName); }
	}

	/// <summary>
	/// A sphere of radius around the object's world position.
	/// </summary>
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		/// <summary>
		/// The nearest active collider that the ray meets.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (GameObject o in GameObject.all.Where (o => o.activeInHierarchy)) {
				Collider c = o.GetComponent<Collider> ();
				if (!c)
					continue;
				Vector3 toCenter = o.transform.position - origin;
				float along = Vector3.Dot (toCenter, d);
				float miss = Vector3.Dot (toCenter, toCenter) - along * along;
				float distance = along - (float)Math.Sqrt (c.radius * c.radius - miss);
				if (along > 0 && miss <= c.radius * c.radius && distance < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = distance };
			}
			return hitInfo.collider;
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Acos (float f) { return (float)Math.Acos (f); }
	}
}
