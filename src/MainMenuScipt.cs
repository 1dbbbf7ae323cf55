/*
 * The main menu sets default PlayerPrefs values for traction, sound and music. It syncs the on/off
 * toggles and SoundManager to those values and shows the splash screen once per run. For sound and
 * music, a stored 1 means off and 0 means on, and every toggle writes the new value and calls
 * SoundManager. It also drives the exit and settings dialogs and leaves for the next scene after
 * the menu's "out" animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class MainMenuScipt : MonoBehaviour
{	
	public GameObject splash;
	public GameObject SettingDialoge;
	public GameObject TAuto;
	public GameObject TManual;
	public GameObject soundOn;
	public GameObject soundOff;
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject ExitDialoge;

	private bool exitad;

    /// <summary>
    /// The flag is static, so it survives scene loads within a run, and returning to the menu skips
    /// the splash.
    /// </summary>
    public static bool isSplashShown = false;
	bool isAdDone = false;

	// Use this for initialization
	void Start ()
	{		
		if (!PlayerPrefs.HasKey ("traction")) {
			PlayerPrefs.SetInt ("traction", 1);
		}
		if (!PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetInt("sound",0);
		}
		if (!PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetInt("music",0);
		}
		DefaultSet ();
		if (!isSplashShown) {
			StartCoroutine (splashdisable ());
		}
	}

	// Update is called once per frame
	void Update ()
	{
		//Escape to exit
		if (Input.GetKeyDown (KeyCode.Escape)) {

			// Escape toggles the exit dialog open and closed.
			if (ExitDialoge.activeSelf) {
				ExitDialoge.SetActive (false);
			} else {
				ExitDialoge.SetActive (true);
				if (!exitad) {
					exitad = true;
				}
			}
		}
	}

	public void ExitBtn ()
	{	
		ExitDialoge.SetActive (true);
        AdsManager.instance.ShowAppLovin();
    }

	IEnumerator splashdisable()
	{
		splash.SetActive (true);
		// The splash stays up for 2.5 seconds before being hidden and marked as shown.
		yield return new WaitForSeconds(2.5f);
		isSplashShown = true;
		splash.SetActive (false);
	}

	public void buttonUnPress(GameObject obj)
	{		
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	public void PlayClicked(GameObject obj)
	{					
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		SoundManager.Instance.ClickSoundPlay ();		
		GetComponent<Animator> ().SetBool("out",true);
		// The delay is the length of the layer-0 state playing in the same frame the "out" bool is
		// set, plus 0.1 s.
		Invoke ("SceneChange", GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length + 0.1f);
        
        AdsManager.instance.ShowAppLovin();
	}	
	void SceneChange()
    {
		// Build index 1 is loaded after the menu animation.
		Application.LoadLevel (1);
	}		
	public void MoreApps()
	{				
		SoundManager.Instance.ClickSoundPlay ();		
		AdsManager.instance.MoreApps ();
	}

	public void feedBack()
	{		
		SoundManager.Instance.ClickSoundPlay ();
		AdsManager.instance.RateUs ();
	}

	public void ProLink()
	{		
		SoundManager.Instance.ClickSoundPlay ();
		Application.OpenURL ("https://store.example/app/pro-version");
	}		

	public void SettingBtn()
	{	
		SoundManager.Instance.ClickSoundPlay ();
		SettingDialoge.SetActive (true);
		SettingDialoge.GetComponent<Animator> ().SetBool ("in", true);
		SettingDialoge.GetComponent<Animator> ().SetBool ("out", false);
	}

	public void SettingDialogeClose()
	{
		SoundManager.Instance.ClickSoundPlay ();
		SettingDialoge.GetComponent<Animator> ().SetBool ("in", false);
		SettingDialoge.GetComponent<Animator> ().SetBool ("out", true);
		// The hide delay is taken from this object's own Animator layer-0 state, read in the same
		// frame the dialog's "out" bool is set.
		Invoke ("DisableSettingDialoge", GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length);
	}

	void DisableSettingDialoge()
	{
		SettingDialoge.SetActive (false);
	}

	public void DefaultSet ()
	{
		// A stored 1 shows the "off" icon and stops effects, and any other value shows "on" and
		// plays them.
		if (PlayerPrefs.GetInt ("sound") == 1) {			
			soundOn.SetActive (false);
			soundOff.SetActive (true);
			SoundManager.Instance.StopSound (true);
		} else {
			soundOn.SetActive (true);
			soundOff.SetActive (false);
			SoundManager.Instance.StopSound (false);
		}

		if (PlayerPrefs.GetInt ("music") == 1) {			
			musicOn.SetActive (false);
			musicOff.SetActive (true);
			SoundManager.Instance.StopMusic (true);
		} else {
			musicOn.SetActive (true);
			musicOff.SetActive (false);
			SoundManager.Instance.StopMusic (false);
		}
	}

	public void TransmissionNext()
	{
		SoundManager.Instance.ClickSoundPlay ();
		// Traction flips between 1 and 2. Value 1 pairs with TAuto showing, and value 2 with
		// TManual.
		if (PlayerPrefs.GetInt ("traction") == 1) {			
			TAuto.SetActive (false);
			TManual.SetActive (true);
			PlayerPrefs.SetInt ("traction", 2);
		} else {			
			TAuto.SetActive (true);
			TManual.SetActive (false);			
			PlayerPrefs.SetInt ("traction", 1);
		}

		Debug.Log ("traction : " + PlayerPrefs.GetInt ("traction"));
	}

	public void SoundBtn()
	{		
		SoundManager.Instance.ClickSoundPlay ();
		// Pressing while sound is on (0) stores 1 and stops effects, and otherwise stores 0 and
		// plays them.
		if (PlayerPrefs.GetInt ("sound") == 0) {			
			soundOn.SetActive (false);
			soundOff.SetActive (true);
			PlayerPrefs.SetInt ("sound", 1);
			SoundManager.Instance.StopSound (true);
		} else {			
			soundOn.SetActive (true);
			soundOff.SetActive (false);			
			PlayerPrefs.SetInt ("sound", 0);
			SoundManager.Instance.StopSound (false);
		}
	}

	public void MusicBtn ()
	{		
		SoundManager.Instance.ClickSoundPlay ();
		// Music follows the same 0 (on) and 1 (off) scheme on the background source.
		if (PlayerPrefs.GetInt ("music") == 0) {			
			musicOn.SetActive (false);
			musicOff.SetActive (true);
			PlayerPrefs.SetInt ("music", 1);
			SoundManager.Instance.StopMusic (true);
		} else {			
			musicOn.SetActive (true);
			musicOff.SetActive (false);
			PlayerPrefs.SetInt ("music", 0);
			SoundManager.Instance.StopMusic (false);
		}
	}

    public void ExitYes()
    {
        exitad = false;
        SoundManager.Instance.ClickSoundPlay();
        Application.Quit();
    }

    public void ExitNo()
    {
        exitad = false;
        SoundManager.Instance.ClickSoundPlay();
        ExitDialoge.SetActive(false);
    }

	/// <summary>
	/// The click sound plays before the given URL is opened.
	/// </summary>
	public void OpenOtherLink(string url) {
		SoundManager.Instance.ClickSoundPlay ();
		Application.OpenURL(url);
	}
}
