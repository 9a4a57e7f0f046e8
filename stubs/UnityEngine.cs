// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call,
// plus the host's side (Scene: objects, frames, coroutines, collisions, prefabs, loads; Input.Press;
// Application.levels and build) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion
	{
		public Vector3 euler;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { euler = new Vector3 (x, y, z) }; }
		// Turns v as Unity applies Euler angles: about z, then x, then y.
		public Vector3 Turn (Vector3 v)
		{
			Rotate (ref v.x, ref v.y, euler.z);
			Rotate (ref v.y, ref v.z, euler.x);
			Rotate (ref v.z, ref v.x, euler.y);
			return v;
		}
		static void Rotate (ref float a, ref float b, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos (r), s = (float)Math.Sin (r), turned = a * c - b * s;
			b = a * s + b * c;
			a = turned;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public void Translate (float x, float y, float z)
		{
			Vector3 d = rotation.Turn (new Vector3 (x, y, z));
			position = new Vector3 (position.x + d.x, position.y + d.y, position.z + d.z);
		}
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<MonoBehaviour> scripts = new List<MonoBehaviour> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Scene.objects.Add (this);
		}
		public void SetActive (bool value) { activeSelf = value; }
		public void SetActiveRecursively (bool state) { activeSelf = state; }
		public T AddComponent<T> () where T : MonoBehaviour, new()
		{
			T script = new T { gameObject = this };
			scripts.Add (script);
			return script;
		}
		// Calls the method on each of this object's scripts that has it; false when none has.
		public bool SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour script in scripts.ToList ())
				received |= Scene.Call (script, methodName, value);
			return received;
		}
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Scene.objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public static void print (object message) { Console.WriteLine (message); }
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject (original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour script in original.scripts) {
				// MemberwiseClone copies every field as it stands, private and non-serialized ones
				// too, and the clone shares any object a field refers to; Unity's Instantiate
				// copies only serialized data.
				MonoBehaviour clone = (MonoBehaviour)script.MemberwiseClone ();
				clone.gameObject = copy;
				clone.started = false;
				copy.scripts.Add (clone);
			}
			return copy;
		}
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Scene.routines.Add (new Scene.Routine { steps = routine, wait = Scene.Wait (routine.Current) });
		}
	}

	public class Collision { public GameObject gameObject; }
	public class GUISkin { }

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time { public static float timeScale = 1; }

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> (), pressed = new HashSet<KeyCode> ();
		// Host: the key is down in the next frame only.
		public static void Press (KeyCode key) { pressed.Add (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static int GetInt (string key, int defaultValue)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static string GetString (string key, string defaultValue = "")
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is string ? (string)value : defaultValue;
		}
		/// <summary>
		/// Empty in this stub: prefs live only in memory and are lost when the process ends, while
		/// Unity writes them to disk.
		/// </summary>
		public static void Save () { }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Application
	{
		// Host: the scene names in build-index order, and what builds a scene by name.
		public static string[] levels = new string[0];
		public static Action<string> build;
		public static bool quitting;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		internal static string pending;

		public static void LoadLevel (int index) { LoadLevel (levels [index]); }
		public static void LoadLevel (string name)
		{
			if (Array.IndexOf (levels, name) < 0)
				Console.WriteLine ("Scene '" + name + "' couldn't be loaded: it is not in the build list");
			else
				pending = name;
		}
		/// <summary>
		/// Unity ends the player here; this stub only sets the flag that Example.Main's loop
		/// checks.
		/// </summary>
		public static void Quit () { quitting = true; }
	}

	// The host's side: the scene's objects and one frame of the game loop.
	public static class Scene
	{
		public class Routine { public IEnumerator steps; public double wait; }
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();

		internal static double Wait (object yielded)
		{
			WaitForSeconds w = yielded as WaitForSeconds;
			return w == null ? 0 : w.seconds;
		}

		// Calls a script's method, public or not, as a coroutine where it returns an IEnumerator.
		internal static bool Call (MonoBehaviour script, string method, object value = null)
		{
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null)
				return false;
			IEnumerator routine = m.Invoke (script, m.GetParameters ().Length == 0 ? null : new[] { value }) as IEnumerator;
			if (routine != null)
				script.StartCoroutine (routine);
			return true;
		}

		// A prefab stays out of the scene until Instantiate copies it in.
		public static void Prefab (GameObject original) { objects.Remove (original); }

		public static void Collide (GameObject a, GameObject b)
		{
			a.SendMessage ("OnCollisionEnter", new Collision { gameObject = b });
			b.SendMessage ("OnCollisionEnter", new Collision { gameObject = a });
		}

		public static void Load (string name)
		{
			objects.Clear ();
			routines.Clear ();
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf (Application.levels, name);
			Application.build (name);
		}

		public static void Frame ()
		{
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode> ();
			List<MonoBehaviour> live = objects.Where (o => o.activeSelf).SelectMany (o => o.scripts).ToList ();
			foreach (MonoBehaviour script in live.Where (s => !s.started)) {
				script.started = true;
				Call (script, "Start");
			}
			foreach (MonoBehaviour script in live.Where (s => s.gameObject.activeSelf))
				Call (script, "Update");
			foreach (Routine r in routines.ToList ()) {
				// Each frame counts as 1/60 s of scaled time, so WaitForSeconds(5) ends after 300
				// frames at timeScale 1 and never while timeScale is 0; Unity measures each
				// frame's real scaled duration instead.
				r.wait -= Time.timeScale / 60.0;
				if (r.wait > 0)
					continue;
				if (r.steps.MoveNext ())
					r.wait = Wait (r.steps.Current);
				else
					routines.Remove (r);
			}
			string next = Application.pending;
			Application.pending = null;
			if (next != null)
				Load (next);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text; }
}
