// Stand-in for the Unity player's loop, and for UnityEngine.SceneManagement: it builds a scene by
// build index, wakes its behaviours, runs frames (Start, Update, coroutines and Invoke in scaled
// time), takes key presses and triggers, and loads a scene asked for at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public float at;
			public int frame = frameCount;
		}

		// Builds the scene of a build index; the example sets it.
		public static Action<int> builder;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static int frameCount, pending = -1;
		public static int scene = -1;
		public static bool quit;
		static bool loading, syncing, dirty;

		public static void Load (int index)
		{
			Console.WriteLine ("load scene " + index);
			pending = -1;
			foreach (GameObject go in objects)
				go.destroyed = true;
			Sync ();
			routines.Clear ();
			scene = index;
			loading = true;
			builder (index);
			loading = false;
			Sync ();
		}

		// Runs Awake and OnEnable for the behaviours that became active in the hierarchy, and
		// OnDisable for those that stopped being so, until nothing more changes.
		internal static void Sync ()
		{
			dirty = true;
			if (loading || syncing)
				return;
			syncing = true;
			while (dirty) {
				dirty = false;
				foreach (MonoBehaviour b in Behaviours ()) {
					bool active = b.gameObject.activeInHierarchy;
					if (active == b.on)
						continue;
					b.on = active;
					if (active && !b.awake) {
						b.awake = true;
						Send (b, "Awake");
					}
					Send (b, active ? "OnEnable" : "OnDisable");
					if (!active)
						routines.RemoveAll (r => r.owner == b && r.body != null);
				}
			}
			objects.RemoveAll (go => go.destroyed);
			routines.RemoveAll (r => r.owner == null);
			syncing = false;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				list.AddRange (go.GetComponents<MonoBehaviour> ());
			return list;
		}

		// Calls a message, private or public, where the behaviour has it.
		static void Send (MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
		}

		internal static void Step (Routine r)
		{
			if (!r.body.MoveNext ())
				return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? 0f : wait.seconds);
			r.frame = frameCount;
			routines.Add (r);
		}

		// The player's input, such as a UI click, is handled after the Starts, as Unity's event
		// system does in its Update.
		public static void Frame (float seconds, Action input = null)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.on && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			}
			if (input != null)
				input ();
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.on && b.started)
					Send (b, "Update");
			}
			foreach (Routine r in routines.ToArray ()) {
				if (r.frame < frameCount && r.at <= Time.time && routines.Remove (r)) {
					if (r.body != null)
						Step (r);
					else
						Send (r.owner, r.method);
				}
			}
			keysDown.Clear ();
			if (pending >= 0)
				Load (pending);
		}

		// The key is down for the rest of this frame.
		public static void Press (KeyCode key)
		{
			keysDown.Add (key);
		}

		public static void Trigger (GameObject target, Collider other, bool enter)
		{
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour> ()) {
				if (b.on)
					Send (b, enter ? "OnTriggerEnter" : "OnTriggerExit", other);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene ()
		{
			return new Scene { buildIndex = Engine.scene };
		}

		public static void LoadScene (int sceneBuildIndex)
		{
			Engine.pending = sceneBuildIndex;
		}
	}
}
