/*
 * Each frame it turns tilt, keyboard and on-screen button input into values on the shared
 * controlHub, and it routes in-game UI buttons to the sound, UI, ads, vehicle and scene
 * singletons. SteerBtn sets the press flags and clears the shared time accumulator, and Update
 * reads both to drive steering. Pausing is done through Time.timeScale, which is set to 0 on pause
 * and back to 1 on resume, main menu, restart-after-complete and the save-level dialog. The star
 * count in PlayerPrefs decides whether a reset calls StarCountUpdate, offers a rewarded video or
 * fails the level.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GameController : MonoBehaviour
{
	private bool isButtonSteer;
	/// <summary>
	/// This is the Lerp parameter for button steering and for recentering. SteerBtn sets it back to
	/// 0, so each press or release ramps from the start value again.
	/// </summary>
	private float time;
	private controlHub outsideControls;
	private bool steerLeftBtnPress;
	private bool steerRightBtnPress;

	void Start ()
	{
		outsideControls = FindObjectOfType<controlHub> ();

		if (!PlayerPrefs.HasKey ("TiltSensitivity")) {
			PlayerPrefs.SetFloat ("TiltSensitivity", 1.7f);
		}
		UIManager.Instance.steerSensitivityValue.value = PlayerPrefs.GetFloat("TiltSensitivity");

		AdsManager.instance.HideBanner ();
	}
		
	void Update ()
	{

		// While reversing, Vertical is lifted by 1.112 every frame up to full throttle, 1.
		if (bicycle_code.Instance.isReverseOn) {
			// A Vertical of 0 stays 0, because it is only ever multiplied. A value of 0.5 passes 1
			// after seven frames (0.5 × 1.112^7 ≈ 1.05), and from then on it is clamped to 1.
			outsideControls.Vertical = Mathf.Min (outsideControls.Vertical * 1.112f, 1f);
		}

		//Steering...
		if (Application.platform == RuntimePlatform.OSXEditor) {
			// In the macOS editor the keyboard axis replaces tilt, so steering can be tested
			// without a device.
			outsideControls.Horizontal = Input.GetAxis ("Horizontal");
		} else if (!isButtonSteer) {
			// SmoothStep clamps its t to [0,1], and at 60 fps t is about 0.167. Horizontal
			// therefore moves part of the way toward the tilt target each frame. The target itself
			// is not clamped: an acceleration.x of 0.5 times the default sensitivity of 1.7 gives
			// 0.85.
			outsideControls.Horizontal = Mathf.SmoothStep (outsideControls.Horizontal, Input.acceleration.x * UIManager.Instance.steerSensitivityValue.value, Time.deltaTime * 10f);
		} else if (isButtonSteer && steerLeftBtnPress) {
			if (outsideControls.Horizontal != -1) {
				// Time only accumulates until Horizontal is exactly -1. With t = time, the lerp
				// reaches full lock after one second of holding.
				time += Time.deltaTime;
			}
			// At time 0.5 this gives -0.001 + (-0.999 × 0.5) ≈ -0.50.
			outsideControls.Horizontal = Mathf.Lerp (-0.001f, -1, time);
		} else if (isButtonSteer && steerRightBtnPress) {
			if (outsideControls.Horizontal != 1) {
				time += Time.deltaTime;
			}
			outsideControls.Horizontal = Mathf.Lerp (0.001f, 1, time);
		} else {
			// The lerp starts from the current Horizontal, and time keeps growing from its last
			// SteerBtn reset. The wheel is therefore fully centred once time reaches 1.
			time += Time.deltaTime;
			outsideControls.Horizontal = Mathf.Lerp (outsideControls.Horizontal, 0, time);
		}

		//Wheelie
		if (CrossPlatformInputManager.GetButton("wheelie")) 
		{			
			// This runs after the reverse step, so a held wheelie button overrides the reverse
			// ramp and any Race throttle for this frame.
			outsideControls.Vertical = 1f;
		}

		//Rear Brake
		if (CrossPlatformInputManager.GetButton("Brake")) 
		{			
			// The brake and restart flags are rewritten every frame, so each is true only while
			// its button is held.
			outsideControls.rearBrakeOn = true;
		}else{
			outsideControls.rearBrakeOn = false;
		}

		//Restart Bike
		if (CrossPlatformInputManager.GetButton("reset")) 
		{			
			outsideControls.restartBike = true;
		}else
		{
			outsideControls.restartBike = false;
		}

		//Escape
		if (Input.GetKeyDown (KeyCode.Escape)) {			
			// Escape toggles pause according to whether the pause dialog is already showing.
			if (!UIManager.Instance.PauseDialoge.activeSelf) {				
				Time.timeScale = 0;
				UIManager.Instance.GamePause (true);
			} else {
				Time.timeScale = 1;
				UIManager.Instance.GamePause (false);
			}
		}
	}		

	public void SteerBtn (float value)
	{	
		// The value encodes both the side and the state. Below -0.001 presses left and exactly
		// -0.001 releases it; above 0.001 presses right and exactly 0.001 releases it. A value of
		// 0 changes neither flag but still resets time. The comparisons are exact float equality.
		time = 0;
		if (value == -0.001f) {
			steerLeftBtnPress = false;
		} else if (value < -0.001f) {
			steerLeftBtnPress = true;
		}

		if (value == 0.001f) {
			steerRightBtnPress = false;
		} else if (value > 0.001f) {
			steerRightBtnPress = true;
		}
	}

	public void ChangeSteerType ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		isButtonSteer = !isButtonSteer;
		UIManager.Instance.ChangeSteerType (isButtonSteer);
	}

	public void TiltSensitivity ()
	{
		// This saves the slider value that Start reads back, with 1.7 as the default when no value
		// is stored.
		PlayerPrefs.SetFloat ("TiltSensitivity", UIManager.Instance.steerSensitivityValue.value);
	}

	public void FreezeVehicle (bool isFreeze)
	{
		if (isFreeze) {
			// FreezePosition locks translation only, so the rigidbody can still rotate.
			VehicleManager.Instance.currentVehicle.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition;
		} else {
			StopCoroutine ("fareeze");
			VehicleManager.Instance.currentVehicle.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		}
	}

	public void Race (bool isRace)
	{
		if (isRace) {
			outsideControls.Vertical = 0.8992806f;
		} else {
			// Releasing the race control drops the throttle to 0.
			outsideControls.Vertical = 0;
		}
	}

	public void Reverse (bool isReverse)
	{
		outsideControls.reverse = isReverse;
	}

	public void ChangeCamera ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		CameraControler.Instance.ChangeCamera ();
	}

	public void Reset ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		// With stars left, the cycle is reset in place. With none, a rewarded-video offer is shown
		// if one is available; otherwise the level fails.
		if (PlayerPrefs.GetInt ("starcount") > 0) {				
			UIManager.Instance.StarCountUpdate (-1, 0);
			outsideControls.Vertical = 0;
			VehicleManager.Instance.ResetCycle ();
		} else if (AdsManager.instance.CheckRewardedVideoIsAvailable ()) {				
			UIManager.Instance.OutOfStarDeactive (true);
		} else {		
			Game_EndStatus_Manager.Instance.LevelFail ();
		}
	}

	public void ObjectiveOk ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		UIManager.Instance.SetObjectDialoge (false, string.Empty);
	}

	public void Pause ()
	{	
		SoundManager.Instance.ClickSoundPlay ();
		Time.timeScale = 0;
		UIManager.Instance.GamePause (true);
		AdsManager.instance.ShowChartBoost ();
	}

	public void Resume ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		Time.timeScale = 1;
		UIManager.Instance.GamePause (false);
	}

	public void Restart ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
	}

	public void Restart_LevelComplete ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		Time.timeScale = 1;
		// This lowers the current mode's stored level number by one before reloading.
		// LevelManager.Awake reads this key, so the reloaded scene activates the level below the
		// stored number.
		PlayerPrefs.SetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "levelno", PlayerPrefs.GetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "levelno") - 1);
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
	}

	public void MainMenu ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		Time.timeScale = 1;
		// Build index 0 is loaded here, with time restored so that scene does not start paused.
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
	}

	public void Next ()
	{		
		SoundManager.Instance.ClickSoundPlay ();
		// This reloads the same scene, and LevelManager picks the level from the number stored in
		// PlayerPrefs.
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
	}

	public void Likeit ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		UIManager.Instance.RateUsDeactive ();
		// A rateuscount of -1 is written after the player chooses to rate.
		PlayerPrefs.SetInt ("rateuscount", -1);
		AdsManager.instance.RateUs ();
	}

	public void NotNow ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		UIManager.Instance.RateUsDeactive ();
	}

	public void WatchVideotoGetStars ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		UIManager.Instance.OutOfStarDeactive (false);
		AdsManager.instance.ShowRewardedVideo ();

	}

	public void OutOfStarDialogeNo ()
	{		
		SoundManager.Instance.ClickSoundPlay ();
		UIManager.Instance.OutOfStarDeactive (false);
		Game_EndStatus_Manager.Instance.LevelFail ();
	}

	public void DeactiveSaveLevelDialoge (bool isOK)
	{
		SoundManager.Instance.ClickSoundPlay ();
		UIManager.Instance.DeactiveSaveLevelDialoge (isOK);
		if (isOK) {
			Time.timeScale = 1;
			// Saving the level calls StarCountUpdate with -2 and then resets the cycle, the same
			// way Reset does with -1.
			UIManager.Instance.StarCountUpdate (-2, 0);
			outsideControls.Vertical = 0;
			VehicleManager.Instance.ResetCycle ();
		} else {
			Game_EndStatus_Manager.Instance.LevelFail ();
		}
	}
}
