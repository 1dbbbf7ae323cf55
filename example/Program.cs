// The start: plays the engine's part for the game's scripts. It loads the main menu, then takes
// the player's commands from standard input, one a line, running frames of 1/60 s (README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
	/// <summary>
	/// Used both as each frame's unscaled step and as the unit for "wait", which rounds seconds to
	/// whole frames: 0.5 / (1/60) = 30 frames, and 0.01 gives 1.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	public static void Main ()
	{
		// Must be set before Load, because Load builds the scene by calling builder with the build
		// index.
		Engine.builder = Scenes.Build;
		Engine.Load (0);
		// One frame before reading any input, so the menu's Start methods have already run when
		// the first command acts.
		Engine.Frame (FrameTime);
		string line;
		// Stops at end of input, or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) {
				// Calls made by reflection wrap what they throw in a TargetInvocationException, so
				// the inner exception's message is the one that tells what went wrong.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// Runs one command; those that act on the game do so in the next frame.
	public static void Command (string line)
	{
		// Repeated spaces are dropped, so an empty or blank line has no words and falls to the
		// unknown-command case.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words [1] : null;
		Action act;
		switch (words.Length == 0 ? "" : words [0]) {
		case "click":
			// The lambdas only capture the words, so a bad argument fails inside Engine.Frame,
			// where Main catches it. "click X.Y z" splits X.Y into the script's type name and the
			// method name.
			act = () => Click (arg.Split ('.'), words.Length > 2 ? words [2] : null);
			break;
		case "key":
			act = () => Engine.Press (Enum.Parse<KeyCode> (arg));
			break;
		case "tilt":
			act = () => Input.acceleration.x = Number (arg);
			break;
		case "hold":
			act = () => CrossPlatformInputManager.SetButtonDown (arg);
			break;
		case "release":
			act = () => CrossPlatformInputManager.SetButtonUp (arg);
			break;
		case "slide":
			act = () => Find (arg).GetComponent<Slider> ().value = Number (words [2]);
			break;
		case "enter":
		case "exit":
			// The collider comes from the first active object tagged Player. Only the active
			// bike's Body counts, because inactive bikes are not in Active.
			act = () => Engine.Trigger (Find (arg), Active ().First (go => go.tag == "Player").GetComponent<Collider> (), words [0] == "enter");
			break;
		case "wait":
			// If the game quits partway, the wait stops early. A scene load asked for during one
			// of these frames happens at the end of that frame.
			for (int i = (int)Math.Round (Number (arg) / FrameTime); i > 0 && !Engine.quit; i--) {
				Engine.Frame (FrameTime);
			}
			return;
		case "show":
			Console.WriteLine ("scene " + Engine.scene + ", time scale " + Time.timeScale);
			foreach (GameObject root in Engine.objects.Where (go => go.transform.parent == null).ToList ()) {
				Show (root.transform, "  ");
			}
			return;
		case "inspect":
			Component c = Script (arg);
			// DeclaredOnly leaves out inherited fields, so only the script class's own public
			// instance fields are listed.
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				Console.WriteLine ("  " + f.Name + " = " + Describe (f.GetValue (c)));
			}
			return;
		case "prefs":
			foreach (var pref in PlayerPrefs.stored) {
				Console.WriteLine ("  " + pref.Key + " = " + pref.Value);
			}
			return;
		default:
			Console.WriteLine ("unknown command: " + line);
			return;
		}
		// Every command that reaches this line acts within a single frame, after the Start methods
		// and before the Update methods.
		Engine.Frame (FrameTime, act);
	}

	// A UI button's On Click: a GameObject parameter gets the pressed button, named by the
	// argument or else after the method.
	static void Click (string[] target, string arg)
	{
		// Script returns the first component among active objects whose type name matches. First
		// throws when there is none.
		Component c = Script (target [0]);
		MethodInfo m = c.GetType ().GetMethod (target [1]);
		ParameterInfo[] parameters = m.GetParameters ();
		object[] args = null;
		if (parameters.Length > 0 && parameters [0].ParameterType == typeof(GameObject)) {
			// When no active object has that name, a new root object is made, which joins
			// Engine.objects.
			args = new object[] { Find (arg ?? target [1]) ?? new GameObject (arg ?? target [1]) };
		} else if (parameters.Length > 0) {
			// InvariantCulture means a number such as 0.5 always uses a point as its decimal mark.
			args = new [] { Convert.ChangeType (arg, parameters [0].ParameterType, CultureInfo.InvariantCulture) };
		}
		m.Invoke (c, args);
	}

	// Prints an active object with its text, fill, value, colour, sound or place, then its children.
	static void Show (Transform t, string indent)
	{
		GameObject go = t.gameObject;
		// An inactive object is skipped together with its whole subtree.
		if (go.activeSelf) {
			string line = indent + go.name;
			Text text = go.GetComponent<Text> ();
			Image image = go.GetComponent<Image> ();
			Slider slider = go.GetComponent<Slider> ();
			AudioSource audio = go.GetComponent<AudioSource> ();
			Button button = go.GetComponent<Button> ();
			// Only one detail is shown per object: the first present in the order text, image,
			// slider, audio, button.
			if (text != null) {
				line += ": \"" + text.text + "\"";
			} else if (image != null) {
				line += ": fill " + image.fillAmount;
			} else if (slider != null) {
				line += ": value " + slider.value;
			} else if (audio != null) {
				line += audio.isPlaying ? ": playing" : ": stopped";
			} else if (button != null) {
				line += ": " + button.colors.normalColor;
			}
			// The position is printed only when it is not the origin.
			if (!go.transform.position.Equals (new Vector3 ())) {
				line += " at " + go.transform.position;
			}
			Console.WriteLine (line);
			for (int i = 0; i < t.childCount; i++) {
				Show (t.GetChild (i), indent + "  ");
			}
		}
	}

	static string Describe (object value)
	{
		if (value is UnityEngine.Object) {
			// The cast to UnityEngine.Object brings in the overloaded ==, so a destroyed object
			// prints "none".
			return value as UnityEngine.Object == null ? "none" : ((UnityEngine.Object)value).name;
		}
		// A string is itself an IEnumerable of chars, so it is excluded here. Arrays and lists
		// print as [a, b].
		if (value is IEnumerable && !(value is string)) {
			return "[" + string.Join (", ", ((IEnumerable)value).Cast<object> ()) + "]";
		}
		return value == null ? "none" : value.ToString ();
	}

	static System.Collections.Generic.IEnumerable<GameObject> Active ()
	{
		// A snapshot in creation order, so when names repeat, the earliest active object is the
		// one returned.
		return Engine.objects.Where (go => go.activeInHierarchy).ToList ();
	}

	static Component Script (string type)
	{
		return Active ().SelectMany (go => go.GetComponents<Component> ()).First (c => c.GetType ().Name == type);
	}

	static GameObject Find (string name)
	{
		return Active ().FirstOrDefault (go => go.name == name);
	}

	static float Number (string text)
	{
		return float.Parse (text, CultureInfo.InvariantCulture);
	}
}
