/*
 * It stores the chosen play mode in PlayerPrefs "Mode", which is 1 by default, set to 1 by
 * BeachMode and set to 2 by CityMode. The level selection screen and LevelManager use this value
 * to build their per-mode keys. Back, Escape and Play move one build index down or up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class ModeSelection : MonoBehaviour {		

	private bool free;

	// Use this for initialization
	void Start () {
	
		if (!PlayerPrefs.HasKey ("Mode")) {
			PlayerPrefs.SetInt ("Mode", 1);
		}
	}

	// Update is called once per frame
	void Update () {	
		//Escape to exit
		if (Input.GetKeyDown (KeyCode.Escape)) {			
			// Escape steps back one build index.
			Application.LoadLevel (Application.loadedLevel - 1);			
		}
	}

	public void BeachMode()
	{			
		SoundManager.Instance.ClickSoundPlay ();
		PlayerPrefs.SetInt ("Mode", 1);
	}

	public void CityMode()
	{		
		SoundManager.Instance.ClickSoundPlay ();
		PlayerPrefs.SetInt ("Mode", 2);
	}

	public void Back()
	{
		SoundManager.Instance.ClickSoundPlay ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex - 1);
	}

	public void Play ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex + 1);
	}

	IEnumerator SceneChange(int num)
	{
		yield return new WaitForSeconds (GetComponent<Animator>().GetCurrentAnimatorClipInfo(0).Length);

		// Any num other than 1 waits and then does nothing.
		if (num == 1) {
			Application.LoadLevel (Application.loadedLevel + num);
		}
	}

	public void OpenOtherLink(string url) {

		Application.OpenURL(url);
	}
}
