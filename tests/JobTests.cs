// One test a job of the game (menu, mode selection, garage, level selection and riding), played
// through the example's scenes and commands, then the rules the jobs rest on.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Collects console output, which the constructor redirects into it. Tests search this text for
	/// effects that leave nothing else to check, such as opened links, ad requests and the
	/// transmission log line.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so this resets all the static state a test can
	/// change: saved prefs, time scale, ad readiness, the splash flag, the quit flag and the scene
	/// builder. Parallel runs are disabled for the assembly because every test shares this state.
	/// </summary>
	public JobTests ()
	{
		// With prefs cleared, each test starts as a first run, and every key it reads holds its
		// default unless the test sets it first.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		AdsManager.instance.rewardedVideoReady = true;
		// Most tests load the menu with the splash already marked as shown; MenuStart clears this
		// flag to test the splash.
		MainMenuScipt.isSplashShown = true;
		Engine.quit = false;
		Engine.builder = Scenes.Build;
		// Each test gets its own writer, so output checks only see what that test produced.
		System.Console.SetOut (output);
	}

	/// <summary>
	/// Commands run in the given order against one shared scene, so in "click X", "wait 5" the five
	/// seconds pass after the click has taken effect.
	/// </summary>
	static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Command (command);
		}
	}

	/// <summary>
	/// Runs one frame of Program.FrameTime after loading, so each test sees the scene after its
	/// first frame rather than straight after the load.
	/// </summary>
	static void Load (int scene)
	{
		Engine.Load (scene);
		Engine.Frame (Program.FrameTime);
	}

	/// <summary>
	/// Stores the mode and the chosen level under the keys the level scene reads, then loads scene
	/// 3 + mode. For example, Level (2, 3) sets "Mode2levelno" to 3 and loads scene 5, the same
	/// scene PlayALevel reaches in mode 2.
	/// </summary>
	static void Level (int mode, int level)
	{
		PlayerPrefs.SetInt ("Mode", mode);
		PlayerPrefs.SetInt ("Mode" + mode + "levelno", level);
		Load (3 + mode);
	}

	// Level 1 of the beach, past the objective and the countdown.
	static void Ride ()
	{
		Level (1, 1);
		// Five seconds covers the countdown. LevelStart shows it reads 3, 2, 1, GO by 4 s after
		// the objective is closed and is hidden by 5 s.
		Do ("click GameController.ObjectiveOk", "wait 5");
	}

	static T Get<T> () where T : Component
	{
		return Object.FindObjectOfType<T> ();
	}

	static bool Shown (string name)
	{
		// Only objects active in the hierarchy count, so a child of an inactive parent reads as
		// hidden. A name with no object also gives false, so a check such as !Shown ("soundOff")
		// passes when the object is absent.
		return Engine.objects.Exists (go => go.name == name && go.activeInHierarchy);
	}

	static string TextOf (string name)
	{
		// Takes the first object with that name, active or not. If no object has the name, Find
		// returns null and the GetComponent call throws instead of giving an empty text.
		return Engine.objects.Find (go => go.name == name).GetComponent<Text> ().text;
	}

	// Back and Escape both leave the scene for the one before it.
	static void AssertBackAndEscape (int scene, string back, int to)
	{
		// The scene is reloaded before each command, so the Escape case does not start in the
		// scene the Back click left behind.
		foreach (string command in new [] { back, "key Escape" }) {
			Load (scene);
			Do (command);
			Assert.Equal (to, Engine.scene);
		}
	}

	/// <summary>
	/// Looks the hub up again on each use, so after a reload it reads the new scene's hub.
	/// </summary>
	static controlHub Hub { get { return Get<controlHub> (); } }

	static GameObject Bike { get { return VehicleManager.Instance.currentVehicle; } }

	[Fact]
	public void MenuStart ()
	{
		MainMenuScipt.isSplashShown = false;
		Load (0);
		// On a fresh start the menu writes traction 1, sound 0 and music 0. Here 0 means on, since
		// the "on" icons show and both sources play; the second half of this test shows that 1
		// means off.
		Assert.Equal (new object[] { 1, 0, 0 }, new object[] { PlayerPrefs.GetInt ("traction"), PlayerPrefs.GetInt ("sound"), PlayerPrefs.GetInt ("music") });
		Assert.True (Shown ("soundOn") && Shown ("musicOn") && !Shown ("soundOff") && !Shown ("musicOff"));
		Assert.True (Get<SoundManager> ().generalMusicSource.isPlaying && Get<SoundManager> ().backGroundMusicSource.isPlaying);
		// The splash is still shown at 2.4 s and gone by 2.6 s after the load.
		Do ("wait 2.4");
		Assert.True (Shown ("splash"));
		Do ("wait 0.2");
		Assert.False (Shown ("splash"));

		PlayerPrefs.SetInt ("sound", 1);
		PlayerPrefs.SetInt ("music", 1);
		Load (0);
		// The splash flag was cleared at the start of this test, yet the second load shows no
		// splash, so having shown it once keeps it hidden on later loads.
		Assert.False (Shown ("splash"));
		Assert.True (Shown ("soundOff") && Shown ("musicOff") && !Shown ("soundOn") && !Shown ("musicOn"));
		Assert.False (Get<SoundManager> ().generalMusicSource.isPlaying || Get<SoundManager> ().backGroundMusicSource.isPlaying);
	}

	[Fact]
	public void SoundToggle ()
	{
		Load (0);
		AudioSource effects = Get<SoundManager> ().generalMusicSource;
		Do ("click MainMenuScipt.SoundBtn");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.True (Shown ("soundOff") && !Shown ("soundOn") && !effects.isPlaying);
		// One click sound is recorded after the first press and still only one after the second,
		// so across the two toggles the click plays once.
		Assert.Single (effects.oneShots);
		Do ("click MainMenuScipt.SoundBtn");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.True (Shown ("soundOn") && !Shown ("soundOff") && effects.isPlaying);
		Assert.Single (effects.oneShots);
	}

	[Fact]
	public void MusicToggle ()
	{
		Load (0);
		AudioSource music = Get<SoundManager> ().backGroundMusicSource;
		Do ("click MainMenuScipt.MusicBtn");
		Assert.True (PlayerPrefs.GetInt ("music") == 1 && Shown ("musicOff") && !Shown ("musicOn") && !music.isPlaying);
		Do ("click MainMenuScipt.MusicBtn");
		Assert.True (PlayerPrefs.GetInt ("music") == 0 && Shown ("musicOn") && !Shown ("musicOff") && music.isPlaying);
	}

	[Fact]
	public void Transmission ()
	{
		Load (0);
		Do ("click MainMenuScipt.TransmissionNext");
		// Traction alternates between 1 (TAuto) and 2 (TManual), and each change is also written
		// to the console as "traction : <value>".
		Assert.True (PlayerPrefs.GetInt ("traction") == 2 && Shown ("TManual") && !Shown ("TAuto"));
		Assert.Contains ("traction : 2", output.ToString ());
		Do ("click MainMenuScipt.TransmissionNext");
		Assert.True (PlayerPrefs.GetInt ("traction") == 1 && Shown ("TAuto") && !Shown ("TManual"));
	}

	[Fact]
	public void Settings ()
	{
		Load (0);
		Do ("click MainMenuScipt.SettingBtn");
		Animator dialog = Get<MainMenuScipt> ().SettingDialoge.GetComponent<Animator> ();
		Assert.True (Shown ("SettingDialoge") && dialog.GetBool ("in"));
		// The dialog's own state is 0.3 s and the menu's 0.5 s: the menu's times the hiding.
		Do ("click MainMenuScipt.SettingDialogeClose", "wait 0.4");
		// At 0.4 s the close has started but the dialog is still shown; by 0.6 s it is hidden.
		Assert.True (dialog.GetBool ("out") && !dialog.GetBool ("in") && Shown ("SettingDialoge"));
		Do ("wait 0.2");
		Assert.False (Shown ("SettingDialoge"));
	}

	[Fact]
	public void Play ()
	{
		Load (0);
		Do ("click MainMenuScipt.PlayClicked");
		// A pressed Play button shrinks to 0.8 scale, and the release command restores it to 1.
		Assert.Equal (0.8f, Engine.objects.Find (go => go.name == "PlayClicked").transform.localScale.x);
		Assert.True (Get<MainMenuScipt> ().GetComponent<Animator> ().GetBool ("out"));
		// The name of the ad network in the console shows that pressing Play requests an ad.
		Assert.Contains ("AppLovin", output.ToString ());
		Do ("click MainMenuScipt.buttonUnPress PlayClicked");
		Assert.Equal (1f, Engine.objects.Find (go => go.name == "PlayClicked").transform.localScale.x);
		// The scene changes between 0.5 s and 0.6 s after the press, in step with the menu's exit
		// animation.
		Do ("wait 0.5");
		Assert.Equal (0, Engine.scene);
		Do ("wait 0.1");
		Assert.Equal (1, Engine.scene);
	}

	[Fact]
	public void Exit ()
	{
		Load (0);
		// Escape opens the exit dialog and closes it again, and the Exit button opens it as well.
		Do ("key Escape");
		Assert.True (Shown ("ExitDialoge"));
		Do ("key Escape");
		Assert.False (Shown ("ExitDialoge"));
		Do ("click MainMenuScipt.ExitBtn");
		Assert.True (Shown ("ExitDialoge"));
		Assert.Contains ("AppLovin", output.ToString ());
		Do ("click MainMenuScipt.ExitNo");
		Assert.False (Shown ("ExitDialoge"));
		Do ("click MainMenuScipt.ExitYes");
		// Choosing Yes sets Engine.quit instead of ending the test process.
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Links ()
	{
		Load (0);
		Do ("click MainMenuScipt.MoreApps", "click MainMenuScipt.feedBack", "click MainMenuScipt.ProLink", "click MainMenuScipt.OpenOtherLink https://example.org/x");
		// Each link button logs "open <url>" in click order, and OpenOtherLink takes its URL from
		// the command argument. The comparison starts at the first "open " so earlier output is
		// ignored, and "\r" is removed so Windows line endings still match.
		Assert.Equal ("open https://store.example/developer/apps\nopen https://store.example/app/rate\nopen https://store.example/app/pro-version\nopen https://example.org/x\n",
			output.ToString ().Substring (output.ToString ().IndexOf ("open ")).Replace ("\r", ""));
	}

	[Fact]
	public void Mode ()
	{
		Load (1);
		// With fresh prefs the mode scene stores mode 1 (beach), and CityMode stores 2.
		Assert.Equal (1, PlayerPrefs.GetInt ("Mode"));
		Do ("click ModeSelection.CityMode");
		Assert.Equal (2, PlayerPrefs.GetInt ("Mode"));
		Do ("click ModeSelection.BeachMode", "click ModeSelection.OpenOtherLink https://example.org/m", "click ModeSelection.Play");
		// Play leads from mode selection (scene 1) to the garage (scene 2).
		Assert.True (PlayerPrefs.GetInt ("Mode") == 1 && Engine.scene == 2);
		Assert.Contains ("open https://example.org/m", output.ToString ());
		AssertBackAndEscape (1, "click ModeSelection.Back", 0);
	}

	/// <summary>
	/// Pairs each bar with its value table by position. A bar passes if its fill lies between its
	/// value for that vehicle and 0.021 above it: for a value of 0.5, any fill from 0.5 to 0.521
	/// passes.
	/// </summary>
	static void AssertBars (int vehicle)
	{
		vehicleSelection garage = Get<vehicleSelection> ();
		Image[] bars = { garage.SpeedBar, garage.engineBar, garage.SteerBar, garage.Powerbar };
		float[][] values = { garage.SpeedBarValue, garage.EngineBarValue, garage.SteerBarValue, garage.PowerBarValue };
		for (int i = 0; i < 4; i++) {
			Assert.InRange (bars [i].fillAmount, values [i] [vehicle], values [i] [vehicle] + 0.021f);
		}
	}

	[Fact]
	public void GarageStart ()
	{
		PlayerPrefs.SetInt ("vehicle", 2);
		Load (2);
		// A saved choice of vehicle 2 is reset to 0 on a first garage load. Vehicle 0 gets lock
		// value 1, which means owned: it shows no lock and no Buy button.
		Assert.True (PlayerPrefs.GetInt ("vehicle") == 0 && PlayerPrefs.GetInt ("vehicle0lock") == 1 && PlayerPrefs.GetInt ("cash") == 0);
		Assert.True (Shown ("Bicycle0") && !Shown ("Bicycle1") && !Shown ("vehiclelock") && !Shown ("Buybtn") && Shown ("rewardedVideoBtn"));
		Assert.Equal ("0", TextOf ("cashtext"));
		// Each bar stops just past its value, well below 1.
		Do ("wait 1");
		AssertBars (0);
		Do ("wait 1");
		AssertBars (0);

		// The video button depends on the ad being ready when the garage loads.
		AdsManager.instance.rewardedVideoReady = false;
		Load (2);
		Assert.False (Shown ("rewardedVideoBtn"));
	}

	[Fact]
	public void Browse ()
	{
		Load (2);
		// There are three vehicles, 0 to 2, and browsing wraps around. Prev from 0 goes to 2 and
		// Next from 2 goes back to 0. Vehicle 1 costs 400 and vehicle 2 costs 900.
		Do ("click vehicleSelection.NextVehicle", "wait 1");
		Assert.True (PlayerPrefs.GetInt ("vehicle") == 1 && Shown ("Bicycle1") && !Shown ("Bicycle0") && Shown ("vehiclelock") && Shown ("Buybtn"));
		Assert.Equal ("400", TextOf ("vehicleprice"));
		AssertBars (1);
		Do ("click vehicleSelection.PrevVehicle");
		Assert.True (PlayerPrefs.GetInt ("vehicle") == 0 && !Shown ("vehiclelock") && !Shown ("Buybtn"));
		Do ("click vehicleSelection.PrevVehicle");
		Assert.True (PlayerPrefs.GetInt ("vehicle") == 2 && Shown ("Bicycle2") && TextOf ("vehicleprice") == "900");
		Do ("click vehicleSelection.NextVehicle");
		Assert.Equal (0, PlayerPrefs.GetInt ("vehicle"));
	}

	[Fact]
	public void Buy ()
	{
		Load (2);
		Do ("click vehicleSelection.NextVehicle", "click vehicleSelection.BuyBtn");
		// With 0 cash, buying opens the warning dialog and leaves the vehicle locked.
		Assert.True (Shown ("cashWaringDialoge") && PlayerPrefs.GetInt ("vehicle1lock") == 0);
		Do ("click vehicleSelection.CashWarningBack");
		Assert.False (Shown ("cashWaringDialoge"));

		PlayerPrefs.SetInt ("cash", 500);
		Do ("click vehicleSelection.BuyBtn");
		// The price is taken from the stored cash: 500 − 400 = 100, and the cash text is updated
		// to match.
		Assert.True (PlayerPrefs.GetInt ("vehicle1lock") == 1 && PlayerPrefs.GetInt ("cash") == 100 && TextOf ("cashtext") == "100");
		Assert.True (Shown ("ConratulationDialoge") && !Shown ("vehiclelock") && !Shown ("Buybtn"));
		Do ("click vehicleSelection.Congrats_Ok");
		Assert.False (Shown ("ConratulationDialoge"));
	}

	[Fact]
	public void CashForAVideo ()
	{
		Load (2);
		Do ("click vehicleSelection.WatchVideo");
		// A watched video adds 500 cash. When no video is ready, nothing changes.
		Assert.True (PlayerPrefs.GetInt ("cash") == 500 && TextOf ("cashtext") == "500");
		AdsManager.instance.rewardedVideoReady = false;
		Do ("click vehicleSelection.WatchVideo");
		Assert.Equal (500, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void LeavingTheGarage ()
	{
		Load (2);
		Do ("click vehicleSelection.NextVehicle", "click vehicleSelection.Play");
		// Play with a locked vehicle shows a dialog and stays in scene 2; with owned vehicle 0 it
		// goes on to level selection, scene 3.
		Assert.True (Shown ("lockedDialoge") && Engine.scene == 2);
		Do ("click vehicleSelection.lockedOKBtn");
		Assert.False (Shown ("lockedDialoge"));
		Do ("click vehicleSelection.PrevVehicle", "click vehicleSelection.Play");
		Assert.Equal (3, Engine.scene);
		AssertBackAndEscape (2, "click vehicleSelection.Back", 1);
	}

	static Color ButtonColor (int level)
	{
		// The selected level's button is green and the other unlocked buttons are white.
		return Engine.objects.Find (go => go.name == "Level" + level).GetComponent<Button> ().colors.normalColor;
	}

	[Fact]
	public void LevelList ()
	{
		PlayerPrefs.SetInt ("Mode", 2);
		Load (3);
		// A mode with no saved progress starts with level 1 selected and unlocked, and locks shown
		// up to Lock10.
		Assert.True (PlayerPrefs.GetInt ("Mode2levelno") == 1 && PlayerPrefs.GetInt ("Mode2unlocklevelno") == 1);
		Assert.True (!Shown ("Lock1") && Shown ("Lock2") && Shown ("Lock10"));
		Assert.Equal (Color.green, ButtonColor (1));

		PlayerPrefs.SetInt ("Mode2unlocklevelno", 3);
		Load (3);
		Assert.True (!Shown ("Lock3") && Shown ("Lock4"));
		Assert.True (ButtonColor (3).Equals (Color.green) && ButtonColor (1).Equals (Color.white));
		// Loading with three levels unlocked selects level 3, the highest unlocked level, in place
		// of the saved choice.
		Assert.Equal (3, PlayerPrefs.GetInt ("Mode2levelno"));
	}

	[Fact]
	public void ChooseALevel ()
	{
		PlayerPrefs.SetInt ("Mode", 1);
		PlayerPrefs.SetInt ("Mode1unlocklevelno", 5);
		Load (3);
		// LevelSelect takes the level number from the command argument; it moves the green
		// highlight and saves the choice.
		Do ("click LevelSelectionScript.LevelSelect 2");
		Assert.True (PlayerPrefs.GetInt ("Mode1levelno") == 2 && ButtonColor (2).Equals (Color.green) && ButtonColor (5).Equals (Color.white));
		Do ("click LevelSelectionScript.LockClicked");
		Assert.True (Shown ("lockDialog"));
		Do ("click LevelSelectionScript.LockDialogeOkBtn");
		Assert.False (Shown ("lockDialog"));
	}

	[Fact]
	public void PlayALevel ()
	{
		PlayerPrefs.SetInt ("Mode", 2);
		Load (3);
		Do ("click LevelSelectionScript.Play");
		// After Play, the interstitial is logged between 0.25 s and 0.35 s while the scene is
		// still 3. The level scene (3 + mode = 5) follows by 0.65 s.
		Assert.True (Shown ("loading"));
		Do ("wait 0.25");
		Assert.DoesNotContain ("FB interstitial", output.ToString ());
		Do ("wait 0.1");
		Assert.Contains ("FB interstitial", output.ToString ());
		Assert.Equal (3, Engine.scene);
		Do ("wait 0.3");
		Assert.Equal (5, Engine.scene);
		AssertBackAndEscape (3, "click LevelSelectionScript.BackClicked", 2);
	}

	[Fact]
	public void LevelStart ()
	{
		PlayerPrefs.SetInt ("vehicle", 1);
		// Vehicle 1 is placed at (0, 0, 200) with the camera offset by views[0], and the game is
		// paused (time scale 0) behind the objective dialog.
		Level (1, 2);
		Assert.True (Shown ("Level2") && !Shown ("Level1"));
		Assert.True (Bike.name == "Bicycle1" && Bike.tag == "Vehicle");
		Assert.Equal (new Vector3 (0f, 0f, 200f), Bike.transform.position);
		CameraControler camera = Get<CameraControler> ();
		Assert.Equal (Bike.transform.position + camera.views [0], camera.transform.position);
		Assert.True (Shown ("ObjectiveDialoge") && TextOf ("objectiveDialogeText") != "" && Time.timeScale == 0f);

		Do ("click GameController.ObjectiveOk");
		Assert.False (Shown ("ObjectiveDialoge"));
		string count = "";
		// The reads happen at 0.5, 1.5, 2.8 and 4.0 s after the objective is closed, giving "3",
		// "2", "1", "GO". One more second hides the text and moves the camera to views[1].
		foreach (string wait in new [] { "wait 0.5", "wait 1", "wait 1.3", "wait 1.2" }) {
			Do (wait);
			count += TextOf ("StarterText");
		}
		Assert.Equal ("321GO", count);
		Assert.Equal (1f, Time.timeScale);
		Do ("wait 1");
		Assert.False (Shown ("StarterText"));
		Assert.Equal (Bike.transform.position + camera.views [1], camera.transform.position);
	}

	[Fact]
	public void TiltSteering ()
	{
		Ride ();
		// The default tilt sensitivity is 1.7, both in prefs and on the slider.
		Assert.True (PlayerPrefs.GetFloat ("TiltSensitivity") == 1.7f && Get<UIManager> ().steerSensitivityValue.value == 1.7f);
		Do ("tilt 0.5");
		// Steering eases toward its target: a 0.5 tilt first gives a partial value, and after 2 s
		// it settles at 0.5 × 1.7 = 0.85.
		Assert.InRange (Hub.Horizontal, 0.01f, 0.5f);
		Do ("wait 2");
		Assert.Equal (0.85f, Hub.Horizontal, 3);
		// The slider value is saved only when the TiltSensitivity click follows the slide.
		Do ("slide steerSensitivityValue 1.2", "click GameController.TiltSensitivity", "tilt 0");
		Assert.Equal (1.2f, PlayerPrefs.GetFloat ("TiltSensitivity"));
	}

	[Fact]
	public void ButtonSteering ()
	{
		Ride ();
		Do ("click GameController.ChangeSteerType");
		Assert.True (Shown ("SteerButtons") && Shown ("BrakeButton") && !Shown ("TiltBrakeButton"));
		foreach (int side in new [] { -1, 1 }) {
			// A held side reaches 30–99 % of full lock after 0.5 s and full lock (±1) by 1 s. The
			// release value side × 0.001 brings it back to 0 within 1 s.
			Do ("click GameController.SteerBtn " + side, "wait 0.5");
			Assert.InRange (Hub.Horizontal * side, 0.3f, 0.99f);
			Do ("wait 0.5");
			Assert.Equal (side, Hub.Horizontal);
			Do ("click GameController.SteerBtn " + side * 0.001f, "wait 1");
			Assert.Equal (0f, Hub.Horizontal);
		}
		Do ("click GameController.ChangeSteerType");
		Assert.True (!Shown ("SteerButtons") && !Shown ("BrakeButton") && Shown ("TiltBrakeButton"));
	}

	[Fact]
	public void OnlyASidesOwnReleaseValueReleasesIt ()
	{
		Ride ();
		// After steering left, neither the right side's release value 0.001 nor 0 releases it, so
		// steering stays at −1.
		Do ("click GameController.ChangeSteerType", "click GameController.SteerBtn -1", "click GameController.SteerBtn 0.001", "click GameController.SteerBtn 0", "wait 1.1");
		Assert.Equal (-1f, Hub.Horizontal);
	}

	[Fact]
	public void ThrottleAndTouchButtons ()
	{
		Ride ();
		Do ("click GameController.Race true");
		// The throttle is checked against this exact value.
		Assert.Equal (0.8992806f, Hub.Vertical);
		Do ("click GameController.Race false");
		Assert.Equal (0f, Hub.Vertical);
		Do ("hold wheelie");
		Assert.Equal (1f, Hub.Vertical);
		Do ("release wheelie", "hold Brake", "hold reset");
		Assert.True (Hub.rearBrakeOn && Hub.restartBike);
		Do ("release Brake", "release reset");
		Assert.False (Hub.rearBrakeOn || Hub.restartBike);

		Do ("click GameController.Reverse true", "click GameController.Race true");
		Assert.True (Hub.reverse && bicycle_code.Instance.isReverseOn);
		// In reverse the throttle is about 1 at once and exactly 1 after 0.5 s.
		Assert.Equal (1f, Hub.Vertical, 5);
		Do ("wait 0.5");
		Assert.Equal (1f, Hub.Vertical);
	}

	[Fact]
	public void Pause ()
	{
		Ride ();
		Do ("click GameController.Pause");
		Assert.True (Shown ("PauseDialoge") && Time.timeScale == 0f);
		Assert.Contains ("Chartboost", output.ToString ());
		Do ("click GameController.Resume");
		Assert.True (!Shown ("PauseDialoge") && Time.timeScale == 1f);
		// Escape pauses and resumes just like the buttons, and time scale is 0 only while paused.
		Do ("key Escape");
		Assert.True (Shown ("PauseDialoge") && Time.timeScale == 0f);
		Do ("key Escape");
		Assert.True (!Shown ("PauseDialoge") && Time.timeScale == 1f);
	}

	[Fact]
	public void Reset ()
	{
		PlayerPrefs.SetInt ("starcount", 2);
		Ride ();
		Bike.transform.position = new Vector3 (3f, 0f, 160f);
		// A reset costs one star (2 → 1), clears the throttle and moves the bike from (3, 0, 160)
		// back to (0, 0, 100). The body stays kinematic for less than 0.55 s.
		Do ("click GameController.Race true", "click GameController.Reset");
		Assert.True (PlayerPrefs.GetInt ("starcount") == 1 && Hub.Vertical == 0f);
		Assert.Equal (new Vector3 (0f, 0f, 100f), Bike.transform.position);
		Assert.True (Bike.GetComponent<Rigidbody> ().isKinematic);
		Do ("wait 0.55");
		Assert.False (Bike.GetComponent<Rigidbody> ().isKinematic);

		// The first reset spends the last star (1 → 0). The second, with no stars, offers a video
		// when one is ready; otherwise a reset with no stars fails the level.
		Do ("click GameController.Reset", "click GameController.Reset");
		Assert.True (Shown ("OutOfStarDisloge") && !Shown ("GameFailDialoge"));
		AdsManager.instance.rewardedVideoReady = false;
		Do ("click GameController.Reset");
		Assert.True (Shown ("GameFailDialoge"));
	}

	[Fact]
	public void OutOfStars ()
	{
		Ride ();
		// With fresh prefs there are no stars, so the first reset opens the out-of-stars dialog.
		// The video sets the count to 3; declining fails the level.
		Do ("click GameController.Reset", "click GameController.WatchVideotoGetStars");
		Assert.True (!Shown ("OutOfStarDisloge") && PlayerPrefs.GetInt ("starcount") == 3 && TextOf ("starCountText") == "3");
		PlayerPrefs.SetInt ("starcount", 0);
		Ride ();
		Do ("click GameController.Reset", "click GameController.OutOfStarDialogeNo");
		Assert.True (!Shown ("OutOfStarDisloge") && Shown ("GameFailDialoge"));
	}

	[Fact]
	public void SaveLevel ()
	{
		PlayerPrefs.SetInt ("starcount", 3);
		Ride ();
		Get<UIManager> ().SaveLevelDialoge.SetActive (true);
		Time.timeScale = 0f;
		Bike.transform.position = new Vector3 (0f, -5f, 150f);
		Do ("click GameController.DeactiveSaveLevelDialoge true");
		// Accepting the save costs two stars (3 → 1), unpauses the game and puts the bike back at
		// (0, 0, 100); declining fails the level.
		Assert.True (!Shown ("SaveLevelDialoge") && Time.timeScale == 1f && PlayerPrefs.GetInt ("starcount") == 1);
		Assert.Equal (new Vector3 (0f, 0f, 100f), Bike.transform.position);
		Do ("click GameController.DeactiveSaveLevelDialoge false");
		Assert.True (Shown ("GameFailDialoge"));
	}

	[Fact]
	public void StarsAndScore ()
	{
		Ride ();
		UIManager ui = Get<UIManager> ();
		Do ("click UIManager.AddStars 2");
		// Gains show "+n" in yellow and losses "-n" in red, with the score shown beside them.
		Assert.True (PlayerPrefs.GetInt ("starcount") == 2 && TextOf ("starCountText") == "2" && TextOf ("StarRewardTexts") == "+2");
		Assert.Equal (Color.yellow, ui.StarRewardTexts.GetComponent<Text> ().color);
		ui.StarCountUpdate (-1, 40);
		Assert.True (PlayerPrefs.GetInt ("starcount") == 1 && TextOf ("StarRewardTexts") == "-1" && TextOf ("scoreCountText") == "40" && TextOf ("ScoreRewardTexts") == "+40");
		Assert.Equal (Color.red, ui.StarRewardTexts.GetComponent<Text> ().color);
		// A loss larger than the current count (−3 with 1 star) leaves the count unchanged rather
		// than going negative.
		ui.StarCountUpdate (-3, 0);
		Assert.True (PlayerPrefs.GetInt ("starcount") == 1 && TextOf ("starCountText") == "1");
		Do ("click UIManager.AddStars 1");
		Assert.True (PlayerPrefs.GetInt ("starcount") == 2 && TextOf ("starCountText") == "2");
	}

	[Fact]
	public void LevelComplete ()
	{
		PlayerPrefs.SetInt ("cash", 50);
		PlayerPrefs.SetInt ("Mode2unlocklevelno", 2);
		Level (2, 2);
		Do ("click GameController.ObjectiveOk", "wait 5");
		// Only single-star gains count toward the reward: the video's three stars do not.
		Get<UIManager> ().StarCountUpdate (1, 30);
		Get<UIManager> ().StarCountUpdate (3, 0);
		Do ("enter Finish");
		// Finishing level 2 selects level 3 and raises the unlock from 2 to 3. The reward of 30 is
		// added to cash: 50 + 30 = 80.
		Assert.True (PlayerPrefs.GetInt ("Mode2levelno") == 3 && PlayerPrefs.GetInt ("Mode2unlocklevelno") == 3);
		Assert.Contains (Get<SoundManager> ().LevelCompleteClip, Get<SoundManager> ().generalMusicSource.oneShots);
		Assert.True (Shown ("GameCompleteDialoge") && Shown ("NextLevelButton") && TextOf ("LevelComplete_StarText") == "1" && TextOf ("LevelComplete_RewardText") == "30");
		Assert.True (PlayerPrefs.GetInt ("cash") == 80 && TextOf ("LevelComplete_TotalScoreText") == "80");
		Do ("click GameController.Next");
		Assert.True (Engine.scene == 5 && Shown ("Level3"));

		// Both restart commands keep level 3 selected and reload it in scene 5; MainMenu returns
		// to scene 0 with time running again.
		Do ("enter Finish", "click GameController.Restart_LevelComplete");
		Assert.True (PlayerPrefs.GetInt ("Mode2levelno") == 3 && Shown ("Level3"));
		Do ("click GameController.Restart");
		Assert.True (Engine.scene == 5 && Shown ("Level3"));
		Do ("click GameController.MainMenu");
		Assert.True (Engine.scene == 0 && Time.timeScale == 1f);

		PlayerPrefs.SetInt ("Mode2unlocklevelno", 10);
		Level (2, 10);
		Do ("enter Finish");
		// Level 10 is the last one: it has no Next button, and the unlock count stays at 10.
		Assert.True (Shown ("GameCompleteDialoge") && !Shown ("NextLevelButton") && PlayerPrefs.GetInt ("Mode2unlocklevelno") == 10);
	}

	[Fact]
	public void ProgressIsKeptPerModeAndNeverLowered ()
	{
		PlayerPrefs.SetInt ("Mode1unlocklevelno", 5);
		Level (1, 2);
		Do ("enter Finish");
		// Finishing level 2 selects level 3 but leaves the unlock at 5, so progress is never
		// lowered, and mode 2's keys are never written.
		Assert.True (PlayerPrefs.GetInt ("Mode1levelno") == 3 && PlayerPrefs.GetInt ("Mode1unlocklevelno") == 5);
		Assert.False (PlayerPrefs.HasKey ("Mode2levelno") || PlayerPrefs.HasKey ("Mode2unlocklevelno"));
		PlayerPrefs.SetInt ("Mode", 2);
		Load (3);
		Assert.True (Shown ("Lock2") && ButtonColor (1).Equals (Color.green));
	}

	[Fact]
	public void RateUs ()
	{
		Ride ();
		Do ("click UIManager.RateUsActive");
		Assert.True (Shown ("RateUsDialoge"));
		Do ("click GameController.Likeit");
		// Liking the game stores −1 as the rate count and opens the rating link.
		Assert.True (!Shown ("RateUsDialoge") && PlayerPrefs.GetInt ("rateuscount") == -1);
		Assert.Contains ("open https://store.example/app/rate", output.ToString ());
		Do ("click UIManager.RateUsActive", "click GameController.NotNow");
		Assert.False (Shown ("RateUsDialoge"));
	}

	[Fact]
	public void Camera ()
	{
		Ride ();
		CameraControler camera = Get<CameraControler> ();
		// After the countdown the camera uses view 1, and each change moves on: 2, then 3, then
		// back to 1.
		foreach (int view in new [] { 2, 3, 1 }) {
			Do ("click GameController.ChangeCamera");
			Assert.Equal (Bike.transform.position + camera.views [view], camera.transform.position);
		}
	}

	[Fact]
	public void Freeze ()
	{
		Ride ();
		Rigidbody body = Bike.GetComponent<Rigidbody> ();
		// The game controller's freeze locks position through constraints, while the vehicle
		// manager's freeze switches the body to kinematic.
		Do ("click GameController.FreezeVehicle true");
		Assert.Equal (RigidbodyConstraints.FreezePosition, body.constraints);
		Do ("click GameController.FreezeVehicle false");
		Assert.Equal (RigidbodyConstraints.None, body.constraints);
		Do ("click VehicleManager.FreezeVehicle true");
		Assert.True (body.isKinematic);
		Do ("click VehicleManager.FreezeVehicle false");
		Assert.False (body.isKinematic);
	}

	[Fact]
	public void HudCalls ()
	{
		Ride ();
		Do ("click UIManager.ChangeReverseBtnColor true");
		Assert.True (Shown ("reverseBtn") && !Shown ("forwardBtn"));
		Do ("click UIManager.ChangeReverseBtnColor false");
		Assert.True (!Shown ("reverseBtn") && Shown ("forwardBtn"));
		Do ("click UIManager.HowToplay true", "click UIManager.ShowHelpScreen true", "click UIManager.ActivateResetBtn false", "click UIManager.TimeUp", "click UIManager.GameFail");
		Assert.True (Shown ("HowToPlayDialoge") && Shown ("helpScreen") && !Shown ("ResetBtn") && Shown ("TimeUpDialoge") && Shown ("GameFailDialoge"));
		Do ("click UIManager.HowToplay false", "click UIManager.ShowHelpScreen false", "click UIManager.ActivateResetBtn true");
		Assert.True (!Shown ("HowToPlayDialoge") && !Shown ("helpScreen") && Shown ("ResetBtn"));
	}

	[Fact]
	public void Scenery ()
	{
		Ride ();
		Transform wheel = Bike.transform.GetChild (0);
		float before = wheel.rotation.eulerAngles.x;
		Do ("wait 0.05");
		// The test expects three steps of wheelSpeed in 0.05 s.
		Assert.Equal (before + 3 * wheel.GetComponent<WheelRotation> ().wheelSpeed, wheel.rotation.eulerAngles.x);

		AnimationState barrier = Engine.objects.Find (go => go.name == "Bar").GetComponent<Animation> () ["ParkingBarrierAnimation"];
		// Entering the barrier plays its animation forward. Leaving it plays the animation
		// backward from its end.
		Do ("enter Barrier");
		Assert.True (barrier.speed == 1f && Engine.objects.Find (go => go.name == "Bar").GetComponent<Animation> ().isPlaying);
		Do ("exit Barrier");
		Assert.True (barrier.speed == -1f && barrier.time == barrier.length);
	}

	[Fact]
	public void SoundManager ()
	{
		PlayerPrefs.SetInt ("sound", 1);
		PlayerPrefs.SetInt ("music", 1);
		Load (1);
		SoundManager sound = Get<SoundManager> ();
		// With sound and music set to 1 (off), no source plays, and none of the four play methods
		// records a clip.
		Assert.False (sound.generalMusicSource.isPlaying || sound.backGroundMusicSource.isPlaying);
		sound.ClickSoundPlay ();
		sound.StarPickUpSoundPlay ();
		sound.LevelCompleteSoundPlay ();
		sound.LevelStartSoundPlay ();
		Assert.Empty (sound.generalMusicSource.oneShots);
		PlayerPrefs.SetInt ("sound", 0);
		sound.ClickSoundPlay ();
		sound.StarPickUpSoundPlay ();
		sound.LevelCompleteSoundPlay ();
		sound.LevelStartSoundPlay ();
		// Once sound is set to 0, each method records its own clip, in the order the methods were
		// called.
		Assert.Equal (new [] { sound.clickSound, sound.StarPickUpClip, sound.LevelCompleteClip, sound.LevelStartClip }, sound.generalMusicSource.oneShots);
		sound.StopAllSounds (false);
		// StopAllSounds (false) starts both sources even though music is still set to off, and
		// true stops both.
		Assert.True (sound.generalMusicSource.isPlaying && sound.backGroundMusicSource.isPlaying);
		sound.StopAllSounds (true);
		Assert.False (sound.generalMusicSource.isPlaying || sound.backGroundMusicSource.isPlaying);
	}
}
