/*
 * Runs the vehicle selection screen. The children of vehicle are the choices, one active at a
 * time, and vehiclecount is the index shown. Each vehicle's unlock state is saved as
 * "vehicle{i}lock" (1 means unlocked), and the shared balance as "cash", which a rewarded ad
 * raises by 500 and purchases lower. Browsing wraps around, saves the index under "vehicle" for
 * the level scene, refreshes the lock overlay and price, and restarts four stat bar fill
 * animations. Play loads the next build scene only when the lock overlay is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class vehicleSelection : MonoBehaviour {

	public GameObject vehiclelock;
	public GameObject lockedDialoge;
	public GameObject vehicle;
	public Text cashtext;
	public Text vehicleprice;
	public GameObject Buybtn;
	int vehiclecount;
	public int[] vehicleprices;
	public SoundManager sound;
	public string UnlockAllBuses_Product_id;
	public GameObject cashWaringDialoge;
	public GameObject ConratulationDialoge;
	public Text ConratulationDialoge_text;
	public Image SpeedBar;
	public Image engineBar;
	public Image SteerBar;
	public Image Powerbar;
	public float[] SpeedBarValue;
	public float[] EngineBarValue;
	public float[] SteerBarValue;
	public float[] PowerBarValue;
	public GameObject UnLockAllBtn;
	public GameObject rewardedVideoBtn;
	bool watchvideorun;




	private void OnEnable()
	{
		ApplovinCustomEvents.GrantReward+=RewardGranted;

	}

	private void OnDisable()
	{
		ApplovinCustomEvents.GrantReward-=RewardGranted;
	}
	void Start () {
		// Every visit resets the choice to 0 and marks vehicle 0 unlocked, so the first vehicle is
		// always free. vehiclecount also starts at 0, which assumes child 0 is the one active in
		// the scene.
		PlayerPrefs.SetInt ("vehicle", 0);
		PlayerPrefs.SetInt ("vehicle0lock", 1);

		if (!PlayerPrefs.HasKey("cash")) {
			PlayerPrefs.SetInt ("cash", 0);
		}
		cashtext.text = PlayerPrefs.GetInt ("cash").ToString ();
		SetLock ();
		SetProperties (vehiclecount);
		// The ad button is hidden if no rewarded video is ready when the screen opens; it is not
		// shown again later in this screen.
		if (!AdsManager.instance.CheckRewardedVideoIsAvailable()) {
			rewardedVideoBtn.SetActive (false);
		}
	}
	void Update(){
		// Escape goes back one scene in build order.
		if (Input.GetKeyDown (KeyCode.Escape)) {
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
		}
	}
	void RewardGranted(){
		
		setcash (500);

	}

	/// <summary>
	/// The amount is signed and a negative value spends cash. There is no floor here; BuyBtn checks
	/// the balance before spending.
	/// </summary>
	void setcash(int cash){
		print ("Cash vehicle Selection: " + PlayerPrefs.GetInt ("cash"));
		
		PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + cash);
		cashtext.text = PlayerPrefs.GetInt ("cash").ToString ();
	}

	void CheckIAP(){
		for (int i = 0; i < vehicle.transform.childCount; i++) {
			PlayerPrefs.SetInt ("vehicle" + i + "lock", 1);
		}
		Buybtn.SetActive (false);
		vehiclelock.SetActive (false);

	}

	/// <summary>
	/// Acts only when id equals the configured product id. It marks every child unlocked, hides the
	/// lock, buy and unlock-all controls, and saves "UnLockAll" as 1.
	/// </summary>
	void UnLockAllBuses(string name,string id){
		if (id == UnlockAllBuses_Product_id) {
			for (int i = 0; i < vehicle.transform.childCount; i++) {
				PlayerPrefs.SetInt ("vehicle" + i + "lock", 1);
			}
			Buybtn.SetActive (false);
			vehiclelock.SetActive (false);
			cashWaringDialoge.SetActive (false);
			UnLockAllBtn.SetActive (false);
			ConratulationDialoge.SetActive (true);
			PlayerPrefs.SetInt ("UnLockAll", 1);
			ConratulationDialoge_text.text = "Congratulation! you unlocked all buses succesfully.";
		}
	}

	/// <summary>
	/// The shared buy button and lock overlay end up matching the last active child, which is the
	/// shown vehicle when exactly one is active. The price is read at vehiclecount, so
	/// vehicleprices needs an entry for every locked child index.
	/// </summary>
	void SetLock(){

		for (int i = 0; i < vehicle.transform.childCount; i++) {
			if (vehicle.transform.GetChild (i).gameObject.activeSelf) {
				
				if (PlayerPrefs.GetInt ("vehicle" + i + "lock") == 1) {
					Buybtn.SetActive (false);
					vehiclelock.SetActive (false);
				} else {
					Buybtn.SetActive (true);
					vehiclelock.SetActive (true);
					vehicleprice.text =  vehicleprices[vehiclecount].ToString();
				}
			}
		}
	}

	public void Locked(){
		lockedDialoge.SetActive (true);
	}

	public void lockedOKBtn(GameObject obj){
		SoundManager.Instance.ClickSoundPlay ();

		lockedDialoge.SetActive (false);
	}

	/// <summary>
	/// A balance equal to the price is enough. For example, 1200 cash and a price of 1000 unlock
	/// the vehicle, leave 200, and SetLock then hides the overlay.
	/// </summary>
	public void BuyBtn(GameObject obj){
		SoundManager.Instance.ClickSoundPlay ();

		if (PlayerPrefs.GetInt ("cash") >= vehicleprices[vehiclecount]) {
			PlayerPrefs.SetInt ("vehicle" + vehiclecount + "lock",1);
			setcash(-vehicleprices[vehiclecount]);
			SetLock ();
			ConratulationDialoge.SetActive (true);
			ConratulationDialoge_text.text = "Congratulation! you unlocked bus succesfully.";
		} else {
			cashWaringDialoge.SetActive (true);
		}

	}

	public void ButtonReleased(GameObject btn){
		btn.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Each frame adds 0.02 until the bar first passes its target, so it can end up to 0.02 above
	/// it. The other three fill coroutines below work the same way.
	/// </summary>
	IEnumerator SpeedBarfill(int vehicleno){
		while(SpeedBar.fillAmount <= SpeedBarValue[vehicleno])
		{
			yield return new WaitForSeconds(0f);
			SpeedBar.fillAmount +=0.02f;
		}
	}
	IEnumerator EngineBarFill(int vehicleno){
		while(engineBar.fillAmount <= EngineBarValue[vehicleno])
		{
			yield return new WaitForSeconds(0f);
			engineBar.fillAmount +=0.02f;
		}
	}
	IEnumerator SteerBarFill(int vehicleno){
		while(SteerBar.fillAmount <= SteerBarValue[vehicleno])
		{
			yield return new WaitForSeconds(0f);
			SteerBar.fillAmount +=0.02f;
		}
	}
	IEnumerator PowerBarFill(int vehicleno){
		while(Powerbar.fillAmount <= PowerBarValue[vehicleno])
		{
			yield return new WaitForSeconds(0f);
			Powerbar.fillAmount +=0.02f;
		}
	}
	void resetBars(){
		SpeedBar.fillAmount=0;
		engineBar.fillAmount=0;
		SteerBar.fillAmount=0;
		Powerbar.fillAmount=0;
	}

	/// <summary>
	/// StopAllCoroutines halts the previous vehicle's fills before the bars drop to 0. It stops
	/// every coroutine on this component, not just these four.
	/// </summary>
	void SetProperties(int vehicleno){
		StopAllCoroutines ();
		resetBars ();
		StartCoroutine (SpeedBarfill (vehicleno));
		StartCoroutine (EngineBarFill (vehicleno));
		StartCoroutine (SteerBarFill (vehicleno));
		StartCoroutine (PowerBarFill (vehicleno));

	}

	/// <summary>
	/// Wraps past the end: with 4 children, index 3 moves to 0. PrevVehicle wraps the other way,
	/// from 0 to 3.
	/// </summary>
	public void NextVehicle(GameObject obj){
		SoundManager.Instance.ClickSoundPlay ();

		vehicle.transform.GetChild (vehiclecount).gameObject.SetActive (false);
		if (vehiclecount+1 <= vehicle.transform.childCount-1) {
			vehiclecount ++;
		} else {
			vehiclecount = 0;
		}
		vehicle.transform.GetChild (vehiclecount).gameObject.SetActive (true);
		PlayerPrefs.SetInt ("vehicle", vehiclecount);
		SetLock ();
		SetProperties (vehiclecount);
	}

	public void PrevVehicle(GameObject obj){
		SoundManager.Instance.ClickSoundPlay ();

		vehicle.transform.GetChild (vehiclecount).gameObject.SetActive (false);
		if (vehiclecount-1 >= 0) {
			vehiclecount--;
		} else {
			vehiclecount = vehicle.transform.childCount-1;
		}
		vehicle.transform.GetChild (vehiclecount).gameObject.SetActive (true);
		PlayerPrefs.SetInt ("vehicle", vehiclecount);
		SetLock ();
		SetProperties (vehiclecount);
	}
	public void Play(GameObject obj){
		SoundManager.Instance.ClickSoundPlay ();

		obj.transform.localScale = new Vector3 (0.8f , 0.8f, 0.8f);
		print ("vehicle no : " +PlayerPrefs.GetInt ("vehicle"));
		// Whether the vehicle is locked is read from the overlay's active state, not from saved
		// prefs, so SetLock must already have run for the shown vehicle.
		if (vehiclelock.activeSelf == false) {
			Application.LoadLevel (Application.loadedLevel + 1);
		} else {
			Locked ();
		}
	}

	public void Back(GameObject obj){
		SoundManager.Instance.ClickSoundPlay ();

		obj.transform.localScale = new Vector3 (0.8f , 0.8f, 0.8f);
		Application.LoadLevel (Application.loadedLevel - 1);
	}

	/// <summary>
	/// Cash does not arrive here; the ad's reward comes back through the GrantReward event to
	/// RewardGranted.
	/// </summary>
	public void WatchVideo(){
		if (AdsManager.instance.CheckRewardedVideoIsAvailable()) {
			AdsManager.instance.ShowRewardedVideo ();
		}
	}

	void  resetVeriable(){
		watchvideorun = false;
	}

	public void CashWarningBack(){
		SoundManager.Instance.ClickSoundPlay ();
		cashWaringDialoge.SetActive (false);
	}
	public void Congrats_Ok(){
		SoundManager.Instance.ClickSoundPlay ();
		ConratulationDialoge.SetActive (false);
	}

}
