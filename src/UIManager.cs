/*
 * Runs the in-level HUD and dialogs as a scene singleton, and keeps the star and score tallies.
 * Awake freezes time and loads the saved star total. Hiding the objective dialog starts the
 * 3-2-1-GO countdown, which then moves the camera. Every star or score change goes through
 * StarCountUpdate, which saves the star total under "starcount". At level completion, this level's
 * stars times its score is added to the saved "cash" total that the vehicle selection screen
 * spends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIManager : MonoBehaviour {
	public Text StarterText;
	public GameObject reverseBtn,forwardBtn;
	public GameObject SteerButtons;
	public GameObject BrakeButton;
	public GameObject TiltBrakeButton;
	public GameObject HandBrakeButton;
	public GameObject gearBox;
	public Slider steerSensitivityValue;
	public GameObject HowToPlayDialoge;
	public GameObject ObjectiveDialoge;
	public GameObject PauseDialoge;
	public GameObject GameCompleteDialoge;
	public GameObject GameFailDialoge;
	public GameObject TimeUpDialoge;
	public GameObject RateUsDialoge;
	public GameObject OutOfStarDisloge;
	public GameObject SaveLevelDialoge;
	public Text GameFailReasonText;
	public Text objectiveDialogeText;
	public GameObject NextLevelButton;
	public GameObject helpScreen;
	private bool helpScreenDone = false;
	public GameObject ResetBtn;
	private int StarCount;
	private int CurrentLevelStarCount;
	public Text starCountText;
	private int ScoreCount;
	public Text scoreCountText;
	public GameObject ScoreRewardTexts;
	public GameObject StarRewardTexts;
	public Text LevelComplete_StarText;
	public Text LevelComplete_LevelScoreText;
	public Text LevelComplete_TotalScoreText;
	public Text LevelComplete_RewardText;

	/// <summary>
	/// Awake keeps the first instance it sees and destroys the whole GameObject of any later
	/// duplicate.
	/// </summary>
	private static UIManager _instance;
	public static UIManager Instance { get { return _instance; } }
	int totalRewardScoreCount;

	/// <summary>
	/// The handler is attached only while enabled, and OnDisable detaches it, so a disabled or
	/// destroyed manager is never called for an ad reward.
	/// </summary>
	private void OnEnable()
	{
		ApplovinCustomEvents.GrantReward+=RewardGranted;
	}

	private void OnDisable()
	{
		ApplovinCustomEvents.GrantReward-=RewardGranted;
	}

	/// <summary>
	/// timeScale 0 holds the level still until the objective dialog is hidden. A first run with no
	/// saved stars starts from 0.
	/// </summary>
	void Awake(){
		if(_instance != null && _instance != this)  
		{
			Destroy (this.gameObject);
			return;
		}
		_instance = this;
		if (!PlayerPrefs.HasKey("starcount")) {
			PlayerPrefs.SetInt ("starcount", 0);
		}
		CurrentLevelStarCount = 0;
		StarCount = PlayerPrefs.GetInt ("starcount");
		ScoreCount = 0;
		Time.timeScale = 0;
		starCountText.text = (PlayerPrefs.GetInt ("starcount")).ToString ();
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so this coroutine only advances while timeScale is nonzero;
	/// SetObjectDialoge sets it to 1 before starting it. Each number waits one length of the
	/// "StartTextAnim" clip, plus 0.3 s after "2" and after "1".
	/// </summary>
	IEnumerator StarterCount(){
		StarterText.transform.parent.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		StarterText.text = "3";
		SoundManager.Instance.LevelStartSoundPlay ();
		StarterText.GetComponent<Animation>().Play();
		yield return new WaitForSeconds (StarterText.GetComponent<Animation>().GetClip("StartTextAnim").length);
		StarterText.text = "2";
		StarterText.GetComponent<Animation>().Play();
		yield return new WaitForSeconds (StarterText.GetComponent<Animation>().GetClip("StartTextAnim").length+0.3f);
		StarterText.text = "1";
		StarterText.GetComponent<Animation>().Play("StartTextAnim");
		yield return new WaitForSeconds (StarterText.GetComponent<Animation>().GetClip("StartTextAnim").length+0.3f);
		StarterText.text = "GO";
		StarterText.GetComponent<Animation>().Play();
		Time.timeScale = 1;
		yield return new WaitForSeconds (StarterText.GetComponent<Animation>().GetClip("StartTextAnim").length);
		StarterText.transform.parent.gameObject.SetActive (false);
		CameraControler.Instance.CameraPos (1);
	}
	/// <summary>
	/// True shows the on-screen steer and brake buttons and hides the tilt brake button; false does
	/// the reverse.
	/// </summary>
	public void ChangeSteerType(bool isBtns){
		if (isBtns) {
			SteerButtons.SetActive (true);
			BrakeButton.SetActive (true);
			TiltBrakeButton.SetActive (false);
		}
		else {
			SteerButtons.SetActive (false);
			BrakeButton.SetActive (false);
			TiltBrakeButton.SetActive (true);
		}
	}
	public void ChangeReverseBtnColor(bool isReverse){
		if (isReverse) {
			reverseBtn.SetActive (true);
			forwardBtn.SetActive (false);
		} else {
			reverseBtn.SetActive (false);
			forwardBtn.SetActive (true);
		}
	}
	public void HowToplay(bool isActive){
		HowToPlayDialoge.SetActive (isActive);
	}
	public void ShowHelpScreen(bool isActive){
		helpScreen.SetActive (isActive);
	}
	/// <summary>
	/// Showing pauses time and sets the text. Hiding resumes time, clears the text and starts a new
	/// countdown, so each hide runs the 3-2-1-GO sequence again.
	/// </summary>
	public void SetObjectDialoge(bool isActive,string text){
		
		ObjectiveDialoge.SetActive (isActive);
		if (isActive) {
			Time.timeScale = 0;
			objectiveDialogeText.text = text;
		} else {
			Time.timeScale = 1;
			StartCoroutine (StarterCount ());
			objectiveDialogeText.text = string.Empty;
		}
	}
	public void GamePause(bool ispause){
		PauseDialoge.SetActive (ispause);
	}
	/// <summary>
	/// Scores are computed and cash is credited before the dialog appears, and each call credits
	/// the reward again. From level 10 on, the Next Level button is hidden.
	/// </summary>
	public void GameComplete(){
		SetLevelCompleteScores ();
		GameCompleteDialoge.SetActive (true);
		if (LevelManager.Instance.currentLevelNum >= 10) {
			NextLevelButton.SetActive (false);
		}
	}
	public void GameFail(){
		GameFailDialoge.SetActive (true);
	}
	public void TimeUp(){
		TimeUpDialoge.SetActive (true);
	}
	public void RateUsActive(){
		RateUsDialoge.SetActive (true);
	}
	public void RateUsDeactive(){
		RateUsDialoge.SetActive (false);
	}
	public void ActivateResetBtn(bool isActive){
		ResetBtn.SetActive (isActive);
	}
	public void OutOfStarDeactive(bool isActive){
		OutOfStarDisloge.SetActive (isActive);
	}
	/// <summary>
	/// A granted ad reward gives 3 stars and no score. Because 3 is above 1, it raises the saved
	/// total but not this level's star count, so the level-complete reward is unchanged.
	/// </summary>
	void RewardGranted(){
		print ("reward granted");
		StarCountUpdate (3,0);

	}


	/// <summary>
	/// count may be negative to spend stars. A spend that would take the total below 0 is not
	/// made. Score adds only when positive.
	/// </summary>
	public void StarCountUpdate(int count,int Score){
		// The spend floor works like this: with 2 stars, a count of -3 would give -1, so nothing
		// is changed, saved or animated. The score part below still runs.
		if (StarCount + count >= 0) {
			StarCount += count;
			// Only a gain of exactly 1 star counts toward this level's multiplier.
			if (count > 0 && count <= 1) {
				CurrentLevelStarCount  += count;
			}
			PlayerPrefs.SetInt ("starcount", StarCount);
			starCountText.text =  (PlayerPrefs.GetInt ("starcount")).ToString ();
			if (count > 0) {
				StarRewardTexts.GetComponent<Text> ().color = Color.yellow;
				StarRewardTexts.GetComponent<Text> ().text = "+" + count;
			} else {
				StarRewardTexts.GetComponent<Text> ().color = Color.red;
				// A negative count already carries its own minus sign, so -2 shows as "-2". A
				// count of 0 shows "0" in red.
				StarRewardTexts.GetComponent<Text> ().text = string.Empty + count;
			}

			StarRewardTexts.GetComponent<Animation> ().Play ();
		}
		// A score of zero or less is ignored and leaves the score popup untouched.
		if (Score > 0) {
			ScoreCount += Score;
			scoreCountText.text = ScoreCount.ToString ();
			ScoreRewardTexts.GetComponent<Text> ().text = "+" + Score;
			ScoreRewardTexts.GetComponent<Animation> ().Play ();
		}

	}
	/// <summary>
	/// Reward is stars collected this level times the level score. For example, 3 stars and a score
	/// of 250 add 750 cash, while 0 stars add nothing whatever the score.
	/// </summary>
	void SetLevelCompleteScores(){
		LevelComplete_StarText.text = CurrentLevelStarCount.ToString ();
		LevelComplete_LevelScoreText.text = ScoreCount.ToString ();
		totalRewardScoreCount = CurrentLevelStarCount * ScoreCount;
		LevelComplete_RewardText.text = totalRewardScoreCount.ToString ();
		PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + totalRewardScoreCount);
		LevelComplete_TotalScoreText.text = PlayerPrefs.GetInt ("cash").ToString ();
	}
	/// <summary>
	/// A negative count spends stars under the same floor as StarCountUpdate.
	/// </summary>
	public void AddStars(int counts){
		StarCountUpdate (counts, 0);
	}
	public void DeactiveSaveLevelDialoge(bool isOK){
		
		SaveLevelDialoge.SetActive (false);
		
	}

}
