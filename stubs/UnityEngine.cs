// A plain stand-in for the Unity engine, which does not run here and is not rebuilt. It holds only
// the members that Controlls, the other stand-ins and the start call, keeps the engine behaviour
// that Controlls's comments rely on, and has a small player loop for the host (Application).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public static void Destroy (Object obj){
			if (obj is Component c && c.gameObject != null) {
				c.gameObject.components.Remove (c);
				c.gameObject = null;
			}
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name;
		public bool activeSelf = true;
		public Transform transform = new Transform ();
		public AudioSource audio;
		public Rigidbody rigidbody;
		public Camera camera;
		public Collider collider;

		public GameObject (string name){
			this.name = name;
			scene.Add (this);
		}

		// Like Unity's, Find sees active objects only.
		public static GameObject Find (string name){
			return scene.Find (g => g.activeSelf && g.name == name);
		}

		public virtual void SetActive (bool value){
			activeSelf = value;
		}

		public virtual Component AddComponent (string className){
			Component c = (Component)Activator.CreateInstance (Type.GetType (className, true));
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public virtual Component GetComponent (string type){
			return components.Find (c => c.GetType ().Name == type);
		}

		// Calls the method on every script of this object; one that returns IEnumerator runs as a
		// coroutine. As in Unity, an exception is logged and play goes on.
		public virtual void SendMessage (string methodName, object value = null){
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null || !(c is MonoBehaviour b))
					continue;
				received = true;
				object result = Application.Run (() => m.Invoke (c, m.GetParameters ().Length == 0 ? null : new [] { value }));
				if (result is IEnumerator routine)
					b.StartCoroutine (routine);
			}
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs the routine at once up to its first yield; the player loop goes on with it.
		public virtual void StartCoroutine (IEnumerator routine){
			Application.Step (new Application.Routine { body = routine });
		}
	}

	public class Transform {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		// Objects here have no parents, so local and world positions are one.
		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}
	}

	public class AudioSource {
		public bool isPlaying;

		public virtual void Play (){
			isPlaying = true;
		}

		public virtual void Stop (){
			isPlaying = false;
		}
	}

	public class Rigidbody {
		public Vector3 velocity;
	}

	public class Camera {
		public bool enabled = true;
	}

	public class Collider {
		public Bounds bounds;
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size){
			this.center = center;
			this.size = size;
		}

		public bool Contains (Vector3 p){
			return Math.Abs (p.x - center.x) <= size.x / 2 && Math.Abs (p.y - center.y) <= size.y / 2 && Math.Abs (p.z - center.z) <= size.z / 2;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f){
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t){
			return new Vector3 (a.x * (1 - t) + b.x * t, a.y * (1 - t) + b.y * t, a.z * (1 - t) + b.z * t);
		}
	}

	// Kept in memory: a new process is a fresh install.
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0){
			return values.TryGetValue (key, out int v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value){
			values [key] = value;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad, deltaTime, unscaledDeltaTime;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Mathf {
		public static float Abs (float f){
			return Math.Abs (f);
		}
	}

	public static class Debug {
		public static void Log (object message){
			Console.Error.WriteLine (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds){
			this.seconds = seconds;
		}
	}

	// The engine's side of the player: scenes, frames and coroutines. The host hands it buildScene.
	public static class Application {
		internal class Routine {
			public IEnumerator body;
			public float resumeAt;
		}

		static List<Routine> routines = new List<Routine> ();
		public static int loadedLevel;
		public static Action<int> buildScene;

		public static void LoadLevel (int index){
			GameObject.scene.Clear ();
			routines.Clear ();
			Time.timeSinceLevelLoad = 0;
			loadedLevel = index;
			buildScene (index);
		}

		// Plays one frame: scaled time moves on by seconds x timeScale, each script of an active
		// object gets Start once and then Update, and coroutines whose wait is over go on.
		public static void PlayFrame (float seconds){
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (GameObject g in GameObject.scene.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c is MonoBehaviour b && g.activeSelf && b.gameObject == g) {
						if (!b.started) {
							b.started = true;
							Call (b, "Start");
						}
						Call (b, "Update");
					}
			foreach (Routine r in routines.ToArray ())
				if (Time.timeSinceLevelLoad >= r.resumeAt && routines.Remove (r))
					Step (r);
		}

		static void Call (MonoBehaviour b, string method){
			MethodInfo m = b.GetType ().GetMethod (method);
			if (m != null)
				Run (() => m.Invoke (b, null));
		}

		internal static void Step (Routine r){
			if (Run (() => r.body.MoveNext ()) is true) {
				r.resumeAt = Time.timeSinceLevelLoad + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
				routines.Add (r);
			}
		}

		internal static object Run (Func<object> action){
			try {
				return action ();
			} catch (Exception e) {
				Debug.Log (e is TargetInvocationException ? e.InnerException : e);
				return null;
			}
		}
	}
}
