/*
 * This level picker for the current mode keeps two PlayerPrefs keys per mode: "Mode<n>levelno" for
 * the selected level and "Mode<n>unlocklevelno" for the highest unlocked level. Start makes sure
 * both keys exist, shows the lock overlays, colours the button of the highest unlocked level green
 * and stores that level as the selection. LevelSelect moves the green highlight to the picked
 * level. Play shows the loading panel, requests an interstitial and loads a scene offset by the
 * mode number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour
{
	public GameObject levels;
	public GameObject levelsLock;
	public GameObject lockDialog;
	public GameObject loading;
	public Image loadingbar;
	public GameObject levelsPanel1;
	public GameObject levelsPanel2;
	public bool isTest;
	private int UnLockLevelNum;
	private Button previousBtn;

	void Start ()
	{		
		if (!PlayerPrefs.HasKey ("Mode" + PlayerPrefs.GetInt ("Mode") + "levelno")) {
			PlayerPrefs.SetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "levelno", 1);
		}

		SetLock ();

		// The guard holds when the unlocked count is at most the number of buttons. With 3
		// unlocked, button child 2 is highlighted.
		if (UnLockLevelNum-1 <= levels.transform.childCount-1) {
			previousBtn = levels.transform.GetChild (UnLockLevelNum - 1).GetComponent<Button> ();
		}
			

		if (previousBtn != null) {
			ColorBlock cb = previousBtn.colors;
			cb.normalColor = Color.green;
			previousBtn.colors = cb;
		}

		// Each visit overwrites the selection with the highest unlocked level, so that level is
		// preselected.
		PlayerPrefs.SetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "levelno", UnLockLevelNum);
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {			
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
		}
	}

	void SetLock ()
	{
		if (!PlayerPrefs.HasKey ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno")) {
			PlayerPrefs.SetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno", 1);
		}

		if (isTest) {
			// Test mode forces the unlocked value to 10, so the loop below activates no lock
			// overlays.
			PlayerPrefs.SetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno", 10);
		}

		UnLockLevelNum = PlayerPrefs.GetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno");

		// Lock children from the unlocked count up to index 9 are activated. With 3 unlocked,
		// children 3 to 9 show and 0 to 2 stay hidden.
		for (int i = PlayerPrefs.GetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno"); i < 10; i++) {			
			levelsLock.transform.GetChild (i).gameObject.SetActive (true);
		}
	}

	public void LevelSelect (int levelnum)
	{
		SoundManager.Instance.ClickSoundPlay ();
		PlayerPrefs.SetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "levelno", levelnum);

		// If Start found no button to highlight, the choice is still saved but no button colour
		// changes.
		if (previousBtn != null) {
			ColorBlock cb = previousBtn.colors;
			cb.normalColor = Color.white;
			previousBtn.colors = cb;

			previousBtn = levels.transform.GetChild (levelnum - 1).GetComponent<Button> ();
			cb = previousBtn.colors;
			cb.normalColor = Color.green;
			previousBtn.colors = cb;
		}
	}

	public void LockClicked ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		lockDialog.SetActive (true);
	}

	public void LockDialogeOkBtn ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		lockDialog.SetActive (false);
	}

	public void Play ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		loading.SetActive(true);
		StartCoroutine (loadlevel ());
	}

	IEnumerator loadlevel() {
		yield return new WaitForSeconds (0.3f);

		AdsManager.instance.ShowInterstitial_FB ();

		yield return new WaitForSeconds (0.3f);
		// The mode number is the scene offset: mode 1 loads the next build index and mode 2 the
		// one after.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + PlayerPrefs.GetInt ("Mode"));
	}

	public void BackClicked ()
	{
		SoundManager.Instance.ClickSoundPlay ();
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}

	public void ButtonReleased (GameObject obj)
	{
		// This restores the normal scale that a pressed button was shrunk from.
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
