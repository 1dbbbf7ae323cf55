// The game's scenes by build index, built in code as the scripts expect them; art is left out.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// The garage and the game scenes hold the same vehicles in the same order.
	const int Vehicles = 3;

	/// <summary>
	/// An index with no case builds only the SoundManager. Every scene gets one, added last.
	/// </summary>
	public static void Build (int index)
	{
		switch (index) {
		case 0:
			MainMenu ();
			break;
		case 1:
			Add<ModeSelection> ("ModeSelection");
			break;
		case 2:
			Garage ();
			break;
		case 3:
			LevelSelection ();
			break;
		case 4:
		case 5:
			Game ();
			break;
		}
		Fill (Add<SoundManager> ("SoundManager"));
	}

	static void MainMenu ()
	{
		MainMenuScipt menu = Add<MainMenuScipt> ("MainMenu");
		// stateLength is the length the Animator reports for its current state.
		menu.gameObject.AddComponent<Animator> ().stateLength = 0.5f;
		// Fill must come before the next line, because it is Fill that creates the SettingDialoge
		// object.
		Fill (menu);
		menu.SettingDialoge.AddComponent<Animator> ().stateLength = 0.3f;
		// Hide reads fields that Fill has set, and it casts each one to GameObject, so every name
		// must be a GameObject field.
		Hide (menu, "splash", "SettingDialoge", "ExitDialoge", "TManual");
	}

	static void Garage ()
	{
		vehicleSelection garage = Add<vehicleSelection> ("Garage");
		Fill (garage);
		for (int i = 0; i < Vehicles; i++) {
			// Only Bicycle0 starts active. Index i also indexes the price and bar arrays below.
			Child ("Bicycle" + i, garage.vehicle.transform).SetActive (i == 0);
		}
		garage.vehicleprices = new [] { 0, 400, 900 };
		garage.SpeedBarValue = new [] { 0.4f, 0.6f, 0.8f };
		garage.EngineBarValue = new [] { 0.3f, 0.5f, 0.7f };
		garage.SteerBarValue = new [] { 0.6f, 0.5f, 0.9f };
		garage.PowerBarValue = new [] { 0.2f, 0.6f, 0.8f };
		Hide (garage, "lockedDialoge", "cashWaringDialoge", "ConratulationDialoge");
	}

	static void LevelSelection ()
	{
		LevelSelectionScript select = Add<LevelSelectionScript> ("LevelSelection");
		Fill (select);
		// Levels are numbered 1 to 10, and every lock starts hidden.
		for (int i = 1; i <= 10; i++) {
			Add<Button> ("Level" + i, select.levels.transform);
			Child ("Lock" + i, select.levelsLock.transform).SetActive (false);
		}
		Hide (select, "lockDialog", "loading");
	}

	static void Game ()
	{
		LevelManager levels = Add<LevelManager> ("LevelManager");
		for (int i = 1; i <= 10; i++) {
			GameObject level = Child ("Level" + i, levels.transform);
			level.SetActive (false);
			// Level i starts at z = 100·i and finishes 90 units further on. For level 3, the start
			// is at (0, 0, 300) and the finish at (0, 0, 390).
			Child ("Start", level.transform).transform.position = new Vector3 (0f, 0f, 100f * i);
			Add<Game_EndStatus_Manager> ("Finish", level.transform).transform.position = new Vector3 (0f, 0f, 100f * i + 90f);
		}
		// Children are kept in the order they were added, so child 0 is Level1, the only level
		// given the barrier.
		ParkingBarrierAnim barrier = Add<ParkingBarrierAnim> ("Barrier", levels.transform.GetChild (0));
		Child ("Base", barrier.transform);
		Anim (Child ("Bar", barrier.transform), "ParkingBarrierAnimation", 1.5f);

		VehicleManager vehicles = Add<VehicleManager> ("VehicleManager");
		for (int i = 0; i < Vehicles; i++) {
			GameObject bike = Child ("Bicycle" + i, vehicles.transform);
			bike.SetActive (false);
			bike.AddComponent<Rigidbody> ();
			Add<WheelRotation> ("FrontWheel", bike.transform);
			Add<WheelRotation> ("RearWheel", bike.transform);
			// This tagged Body is what the "enter" and "exit" commands pass as the player's
			// collider.
			Add<Collider> ("Body", bike.transform).gameObject.tag = "Player";
		}
		// The three components share one object, so FindObjectOfType<controlHub> finds the same
		// object that carries the bike and game controller.
		GameObject controller = Child ("GameController");
		controller.AddComponent<controlHub> ();
		controller.AddComponent<bicycle_code> ();
		controller.AddComponent<GameController> ();

		UIManager ui = Add<UIManager> ("UIManager");
		// StarterText is set before Fill, and Fill skips fields that already hold a value, so this
		// text object is kept.
		ui.StarterText = Add<Text> ("StarterText", Child ("StarterPanel", ui.transform).transform);
		ui.StarterText.transform.parent.gameObject.SetActive (false);
		Anim (ui.StarterText.gameObject, "StartTextAnim", 1f);
		Fill (ui);
		// Both fields are GameObjects that Fill has just created, so this loop must run after
		// Fill.
		foreach (GameObject reward in new [] { ui.StarRewardTexts, ui.ScoreRewardTexts }) {
			reward.AddComponent<Text> ();
			Anim (reward, "RewardAnim", 0.5f);
		}
		Hide (ui, "reverseBtn", "SteerButtons", "BrakeButton", "HowToPlayDialoge", "ObjectiveDialoge", "PauseDialoge", "GameCompleteDialoge",
			"GameFailDialoge", "TimeUpDialoge", "RateUsDialoge", "OutOfStarDisloge", "SaveLevelDialoge", "helpScreen");

		Add<CameraControler> ("Camera").views = new [] { new Vector3 (0f, 3f, -8f), new Vector3 (0f, 2f, -4f), new Vector3 (0f, 1.5f, 0.5f), new Vector3 (5f, 2f, 0f) };
		Add<CycleWorking> ("CycleWorking");
	}

	static GameObject Child (string name, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			// Without a parent, the object is a scene root.
			go.transform.parent = parent;
		}
		return go;
	}

	static T Add<T> (string name, Transform parent = null) where T : Component
	{
		return Child (name, parent).AddComponent<T> ();
	}

	// Gives each unset public field of an engine type a new child object, or asset, of its own.
	static void Fill (Component c)
	{
		foreach (FieldInfo f in c.GetType ().GetFields ()) {
			// Fields typed as a MonoBehaviour subclass are left null, so no extra script objects
			// are created here.
			if (f.IsStatic || f.GetValue (c) != null || f.FieldType.IsSubclassOf (typeof(MonoBehaviour))) {
				continue;
			}
			if (f.FieldType == typeof(GameObject)) {
				f.SetValue (c, Child (f.Name, c.transform));
			} else if (f.FieldType.IsSubclassOf (typeof(Component))) {
				// Each component field gets a child object named after the field, holding a new
				// component of the field's exact type.
				f.SetValue (c, Child (f.Name, c.transform).AddComponent (f.FieldType));
			} else if (f.FieldType.IsSubclassOf (typeof(UnityEngine.Object))) {
				// Any other engine type, such as an AudioClip, is built with its parameterless
				// constructor and attached to no object.
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (f.FieldType);
				asset.name = f.Name;
				f.SetValue (c, asset);
			}
		}
	}

	static void Hide (Component c, params string[] fields)
	{
		foreach (string field in fields) {
			((GameObject)c.GetType ().GetField (field).GetValue (c)).SetActive (false);
		}
	}

	static void Anim (GameObject go, string clip, float length)
	{
		// The clip's name and its key in the Animation are the same string.
		go.AddComponent<Animation> ().AddClip (new AnimationClip { name = clip, length = length }, clip);
	}
}
