// Stand-in for the Unity engine, not Unity: only the members the scripts call, and a frame loop
// (Engine.Play) that does the engine's part for them. Each sound, clip and scene asked for prints
// a line, also kept in Engine.log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float step = 0.02f;
		internal static float time;
		internal static List<GameObject> objects = new List<GameObject> ();
		public static List<string> log = new List<string> ();

		public static void Print (string line) {
			Console.WriteLine (line);
			log.Add (line);
		}

		// Starts an empty scene.
		public static void Clear () {
			objects.Clear ();
			log.Clear ();
		}

		// Plays frames of a fixed step, in game time scaled by Time.timeScale.
		public static void Play (int frames) {
			for (int i = 0; i < frames; i++) {
				time += step * Time.timeScale;
				foreach (GameObject obj in objects.ToArray ())
					if (obj.activeSelf)
						foreach (Component component in obj.components.ToArray ())
							component.Tick ();
			}
		}
	}

	public class Object {
		public string name;
		/// <summary>
		/// Here only a null reference counts as false, while in Unity a destroyed object also
		/// compares as false.
		/// </summary>
		public static implicit operator bool (Object obj) { return obj != null; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		internal virtual void Tick () {}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public string tag;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Animation animation { get { return GetComponent<Animation> (); } }
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (obj => obj.activeSelf && obj.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault (obj => obj.activeSelf && obj.tag == tag);
		}
	}

	public class MonoBehaviour : Component {
		class Call { public string method; public float due, rate; }
		List<Call> calls = new List<Call> ();
		bool started;

		void Send (string method) {
			MethodInfo info = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke (this, null);
		}

		// Start once, then Update, then the invoked methods whose time has come.
		internal override void Tick () {
			if (!started) {
				started = true;
				// This stub never calls Awake, OnEnable or OnDisable, which Unity calls on its
				// own; only Start, Update and invoked methods run.
				Send ("Start");
			}
			Send ("Update");
			foreach (Call call in calls.ToArray ())
				while (calls.Contains (call) && call.due <= Engine.time) {
					if (call.rate > 0)
						call.due += call.rate;
					else
						calls.Remove (call);
					Send (call.method);
				}
		}

		public void Invoke (string method, float time) { InvokeRepeating (method, time, 0f); }

		public void InvokeRepeating (string method, float time, float rate) {
			calls.Add (new Call { method = method, due = Engine.time + time, rate = rate });
		}

		public void CancelInvoke (string method) { calls.RemoveAll (call => call.method == method); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance (Vector3 a, Vector3 b) {
			return (float) Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1f); } }
	}

	public class Camera : Component {}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f, maxDistance, minDistance;
		public void Play () { Engine.Print (gameObject.name + " plays sound " + clip.name + " at volume " + volume); }
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.ContainsKey (name) && bools [name]; }
	}

	// A clip plays for one second of game time.
	public class Animation : Component {
		float end = -1f;
		public bool isPlaying { get { return Engine.time < end; } }

		public void Play (string clip) {
			end = Engine.time + 1f;
			Engine.Print (gameObject.name + " plays clip " + clip);
		}
	}

	// Walks straight toward its destination at its speed.
	public class NavMeshAgent : Component {
		public float speed;
		Vector3? destination;
		public float remainingDistance { get { return destination.HasValue ? Vector3.Distance (transform.position, destination.Value) : 0f; } }
		public void SetDestination (Vector3 target) { destination = target; }

		internal override void Tick () {
			if (!destination.HasValue || remainingDistance == 0)
				return;
			Vector3 from = transform.position, to = destination.Value;
			float part = Math.Min (1f, speed * Engine.step * Time.timeScale / remainingDistance);
			transform.position = new Vector3 (from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, from.z + (to.z - from.z) * part);
		}
	}

	public static class Debug {
		public static void Log (object message) { Engine.Print ("" + message); }
	}

	public static class Time {
		public static float timeScale = 1f;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this process's memory and start empty on each run, unlike Unity,
		/// which saves PlayerPrefs between runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int> ();
		public static int GetInt (string key) { return values.ContainsKey (key) ? values [key] : 0; }
		public static void SetInt (string key, int value) { values [key] = value; }
	}

	public static class Application {
		// The scene last asked for; the start loads it once the button's call returns.
		public static string requestedLevel;

		public static void LoadLevel (string name) {
			Engine.Print ("LoadLevel " + name);
			requestedLevel = name;
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Color color;
	}
}
