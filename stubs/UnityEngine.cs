// Stand-in for the Unity engine, only what the scripts call: a flat scene list, top-down cameras,
// box raycasts and triggers, and the frame loop that the player drives. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {
	}
	public enum KeyCode { Escape }
	public enum Space { World, Self }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float) Math.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, which returns the zero vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 Min (Vector3 a, Vector3 b) { return new Vector3 (Math.Min (a.x, b.x), Math.Min (a.y, b.y), Math.Min (a.z, b.z)); }
		public static Vector3 Max (Vector3 a, Vector3 b) { return new Vector3 (Math.Max (a.x, b.x), Math.Max (a.y, b.y), Math.Max (a.z, b.z)); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards (Vector3 from, Vector3 to, float step) {
			float d = Distance (from, to);
			return d <= step ? to : from + (to - from) * (step / d);
		}
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color blue { get { return new Color (0, 0, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static Rect MinMaxRect (float xmin, float ymin, float xmax, float ymax) { return new Rect (xmin, ymin, xmax - xmin, ymax - ymin); }
	}

	public struct Bounds {
		Vector3 min, max;
		public void SetMinMax (Vector3 min, Vector3 max) { this.min = min; this.max = max; }
		public bool Contains (Vector3 p) {
			return p.x >= min.x && p.y >= min.y && p.z >= min.z && p.x <= max.x && p.y <= max.y && p.z <= max.z;
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) { }
	}

	public class Texture2D {
		public Texture2D (int width, int height) { }
		public void SetPixel (int x, int y, Color color) { }
		public void Apply () { }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	public static class Time {
		public static int frameCount;
		/// <summary>
		/// A fixed 1/60 s step, unlike Unity, where deltaTime is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
		public static float time { get { return frameCount * deltaTime; } }
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static List<KeyCode> keys = new List<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
	}

	public static class Application {
		public static bool quit;
		public static void Quit () { quit = true; }
	}

	public static class GUI {
		public static Rect? box;
		/// <summary>
		/// Only the last box of the frame is kept and nothing is drawn, unlike Unity, which draws
		/// it.
		/// </summary>
		public static void Box (Rect position, string text) { box = position; }
	}

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object) a == null || a.destroyed, bNull = (object) b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject (source.name);
			copy.SetActive (source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			// No Awake runs here; the clone is woken by the next Frame. Unity calls Awake during
			// Instantiate when the copy is active.
			foreach (Component c in source.components) {
				copy.components.Add (c.Copy (copy));
			}
			return original is GameObject ? copy as T : copy.components[source.components.IndexOf (original as Component)] as T;
		}

		public static void Destroy (Object o, float t = 0) {
			if (o == null) {
				return;
			}
			if (t > 0) {
				Engine.timed.Add ((o, Time.time + t));
				return;
			}
			// Destruction takes effect at once, unlike Unity, which destroys the object after the
			// current frame's updates.
			o.destroyed = true;
			if (o is GameObject g) {
				Engine.objects.Remove (g);
				g.components.ForEach (c => c.destroyed = true);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public static GameObject Find (string name) { return Engine.objects.Find (o => o.activeSelf && o.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal Component Copy (GameObject owner) {
			Component c = (Component) MemberwiseClone ();
			c.gameObject = owner;
			if (c is MonoBehaviour m) {
				m.awoken = m.started = false;
			}
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		/// <summary>
		/// relativeTo is ignored, unlike Unity, where Space.Self turns the offset by the object's
		/// rotation.
		/// </summary>
		public void Translate (Vector3 translation, Space relativeTo) { position = position + translation; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	// Looks straight down, 10 px a world unit, the view centred on the camera's x and z.
	public class Camera : Behaviour {
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Ray ScreenPointToRay (Vector3 p) {
			Vector3 c = transform.position;
			return new Ray { origin = new Vector3 (c.x + (p.x - Screen.width / 2f) / 10f, c.y, c.z + (p.y - Screen.height / 2f) / 10f) };
		}
		public Vector3 ScreenToViewportPoint (Vector3 p) { return new Vector3 (p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 WorldToViewportPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) * 10f / Screen.width + 0.5f, (p.z - c.z) * 10f / Screen.height + 0.5f, c.y - p.y);
		}
	}

	// A box centred on its object.
	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Material : Object {
		public Color color;
	}

	public class LineRenderer : Component {
		public Material material = new Material ();
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public Vector3[] positions = new Vector3[2];
		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static AudioClip lastPlayed;
		public AudioClip clip;
		/// <summary>
		/// Only records the clip, unlike Unity, which plays it.
		/// </summary>
		public void Play () { lastPlayed = clip; }
	}

	public static class Physics {
		// Hits the highest box top under the ray's origin.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			foreach (GameObject o in Engine.objects) {
				Collider c = o.GetComponent<Collider> ();
				if (!o.activeSelf || c == null) {
					continue;
				}
				Vector3 p = o.transform.position;
				float top = p.y + c.size.y / 2;
				if (Math.Abs (ray.origin.x - p.x) <= c.size.x / 2 && Math.Abs (ray.origin.z - p.z) <= c.size.z / 2
					&& top < ray.origin.y && (hit.transform == null || top > hit.point.y)) {
					hit.point = new Vector3 (ray.origin.x, top, ray.origin.z);
					hit.transform = o.transform;
				}
			}
			return hit.transform != null;
		}
	}

	// The host's frame loop, one frame = 1/60 s.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Action<string> build;
		internal static string scene, pending;
		internal static List<(Object o, float t)> timed = new List<(Object, float)> ();

		public static void Frame () {
			if (pending != null) {
				objects.ToList ().ForEach (o => Object.Destroy (o));
				timed.Clear ();
				scene = pending;
				pending = null;
				build (scene);
			}
			List<MonoBehaviour> all = Behaviours ();
			// A disabled behaviour is not woken here, unlike Unity, which calls Awake on disabled
			// scripts of an active object.
			all.ForEach (m => { if (!m.awoken && Send (m, "Awake")) m.awoken = true; });
			all.ForEach (m => { if (!m.started && Send (m, "Start")) m.started = true; });
			Behaviours ().ForEach (m => { if (m.started) Send (m, "Update"); });
			foreach (GameObject o in objects.Where (o => o.activeSelf && o.GetComponent<Rigidbody> () != null)) {
				// No gravity is applied, unlike a default Unity rigidbody.
				o.transform.position = o.transform.position + o.GetComponent<Rigidbody> ().velocity * Time.deltaTime;
			}
			List<GameObject> boxes = objects.FindAll (o => o.activeSelf && o.GetComponent<Collider> () != null);
			foreach (GameObject a in boxes.Where (o => o.GetComponent<Rigidbody> () != null)) {
				foreach (GameObject b in boxes.Where (b => b != a && Overlap (a, b))) {
					// Sent on every frame the boxes overlap, unlike Unity, which sends
					// OnTriggerEnter only on the frame the overlap begins.
					a.components.ToList ().ForEach (m => Send (m, "OnTriggerEnter", b.GetComponent<Collider> ()));
					// A b with a rigidbody gets its message when it is the a of this pair.
					if (b.GetComponent<Rigidbody> () == null) {
						b.components.ToList ().ForEach (m => Send (m, "OnTriggerEnter", a.GetComponent<Collider> ()));
					}
				}
			}
			GUI.box = null;
			// Called once per frame, unlike Unity, which calls OnGUI once per GUI event, several
			// times a frame.
			Behaviours ().ForEach (m => { if (m.started) Send (m, "OnGUI"); });
			Time.frameCount++;
			timed.FindAll (d => d.t <= Time.time).ForEach (d => { timed.Remove (d); Object.Destroy (d.o); });
			Input.keys.Clear ();
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		// Calls a script message by name, private ones too, on a live behaviour.
		static bool Send (Component c, string message, params object[] args) {
			if (c.destroyed || !(c is MonoBehaviour m) || !m.enabled || !m.gameObject.activeSelf) {
				return false;
			}
			m.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (m, args);
			return true;
		}

		static bool Overlap (GameObject a, GameObject b) {
			Vector3 d = a.transform.position - b.transform.position, s = a.GetComponent<Collider> ().size + b.GetComponent<Collider> ().size;
			return Math.Abs (d.x) * 2 <= s.x && Math.Abs (d.y) * 2 <= s.y && Math.Abs (d.z) * 2 <= s.z;
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void Invoke () { listeners.ForEach (l => l ()); }
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}

	public class Text : Behaviour {
		public string text = string.Empty;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}
	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}
	public interface IPointerUpHandler {
		void OnPointerUp (PointerEventData eventData);
	}
	public interface IDragHandler {
		void OnDrag (PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static Scene GetActiveScene () { return new Scene { name = Engine.scene }; }
		// The scene is built anew at the start of the next frame.
		public static void LoadScene (string sceneName) { Engine.pending = sceneName; }
	}
}
