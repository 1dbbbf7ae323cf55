// Stand-in for the Unity engine's UnityEngine namespace: only the members that src/ and example/
// call, written from those callers. Engine.cs beside it plays the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A destroyed object compares equal to null, as in Unity.
		protected virtual bool Dead { get { return false; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		/// <summary>
		/// This casts to GameObject, so passing a component throws instead of removing just that
		/// component as Unity does. The object is also marked destroyed and synced at once, where
		/// Unity destroys it at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			((GameObject)obj).destroyed = true;
			Engine.Sync ();
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			foreach (GameObject go in Engine.objects.ToArray ()) {
				T found = go.activeInHierarchy ? go.GetComponent<T> () : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		protected override bool Dead { get { return destroyed; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			Engine.Sync ();
		}

		public T GetComponent<T> ()
		{
			return (T)(object)components.Find (c => c is T);
		}

		public T[] GetComponents<T> ()
		{
			return components.FindAll (c => c is T).ConvertAll (c => (T)(object)c).ToArray ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			// Unity runs Awake as soon as a MonoBehaviour is added to an active object. Here,
			// Awake waits until the next Engine.Sync, such as the one that ends a scene load or a
			// SetActive call.
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		protected override bool Dead { get { return gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				// Setting the parent to null throws here, whereas Unity accepts null and makes the
				// transform a root.
				value.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Rotate (Vector3 eulers)
		{
			rotation = Quaternion.Euler (rotation.eulerAngles + eulers);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, on, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Step (new Engine.Routine { owner = this, body = routine });
		}

		// Unity stops only the coroutines started by that name, and nothing here starts one so.
		public void StopCoroutine (string methodName)
		{
		}

		public void StopAllCoroutines ()
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.body != null);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.routines.Add (new Engine.Routine { owner = this, method = methodName, at = Time.time + time });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	// Holds its Euler angles; no quaternion arithmetic is called.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static readonly Quaternion identity = new Quaternion ();

		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green { get { return new Color (0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		public static Color yellow { get { return new Color (1f, 0.92f, 0.016f, 1f); } }
		public static Color red { get { return new Color (1f, 0f, 0f, 1f); } }

		public override string ToString ()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		public static float SmoothStep (float from, float to, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}

		public static float Min (float a, float b)
		{
			return Math.Min (a, b);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		// Scaled time since the start, which WaitForSeconds and Invoke count in.
		public static float time;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> stored = new SortedDictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return stored.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return HasKey (key) ? (int)stored [key] : 0;
		}

		public static float GetFloat (string key)
		{
			return HasKey (key) ? (float)stored [key] : 0f;
		}

		public static void SetInt (string key, int value)
		{
			stored [key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			stored [key] = value;
		}

		public static void DeleteAll ()
		{
			stored.Clear ();
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		// The accelerometer, set by the player's tilt.
		public static Vector3 acceleration;

		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keysDown.Contains (key);
		}

		// A phone has no keyboard, so its keyboard axes stay at rest.
		public static float GetAxis (string axisName)
		{
			return 0f;
		}
	}

	public enum RuntimePlatform { OSXEditor, Android }

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene ().buildIndex; } }

		public static void LoadLevel (int index)
		{
			SceneManagement.SceneManager.LoadScene (index);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("quit");
			Engine.quit = true;
		}
	}

	public enum RigidbodyConstraints { None, FreezePosition = 14 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1f, time, length;
	}

	// Keeps each clip's state and the clip last played; it moves nothing.
	public class Animation : Component
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string firstClip;
		public string playing;

		public bool isPlaying { get { return playing != null; } }

		public AnimationState this [string name] { get { return states [name]; } }

		public void AddClip (AnimationClip clip, string newName)
		{
			clips [newName] = clip;
			states [newName] = new AnimationState { length = clip.length };
			firstClip = firstClip ?? newName;
		}

		public AnimationClip GetClip (string name)
		{
			return clips [name];
		}

		public bool Play ()
		{
			return Play (firstClip);
		}

		public bool Play (string animation)
		{
			// Always returns true and records the name, even for a clip that was never added.
			// Unity's Play returns false when it cannot play the animation.
			playing = animation;
			return true;
		}
	}

	public struct AnimatorStateInfo
	{
		public float length;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip;
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		// The playing state's length and clips, as the scene sets them.
		public float stateLength;
		public AnimatorClipInfo[] clipInfo = new AnimatorClipInfo[0];

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.ContainsKey (name) && bools [name];
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { length = stateLength };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo (int layerIndex)
		{
			return clipInfo;
		}
	}

	public class AudioClip : Object
	{
	}

	// Sounds nothing: it keeps whether it plays and the one-shots it was given.
	public class AudioSource : Component
	{
		public bool isPlaying;
		public readonly List<AudioClip> oneShots = new List<AudioClip> ();

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			oneShots.Add (clip);
		}
	}
}
