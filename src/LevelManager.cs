/*
 * A singleton that, on Awake, activates one child of its transform as the current level. The level
 * number comes from the current mode's stored value unless isTest keeps the Inspector value. Level
 * n is child n-1, and that child's first child is handed out as the player's position object.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class LevelManager : MonoBehaviour
{
	private static LevelManager _instance;
	public static LevelManager Instance { get { return _instance; } }
	public bool isTest;
	public int currentLevelNum;

	void Awake ()
	{		
		// A second instance destroys its own GameObject and stops, so only the first one activates
		// a level.
		if (_instance != null && _instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			_instance = this;
		}

		// This resets time scale, so a scene loaded while paused still runs.
		Time.timeScale = 1;
		if (!isTest) {			
			currentLevelNum = PlayerPrefs.GetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "levelno");
		}

		// Only the upper bound is checked. With 10 children, level 10 activates child 9, and level
		// 11 activates nothing.
		if (currentLevelNum <= transform.childCount) {
			transform.GetChild (currentLevelNum - 1).gameObject.SetActive (true);
		}
	}

	void Start ()
	{		
		UIManager.Instance.SetObjectDialoge (true, "Drive the Bi-Cycle through narrow strips and complete the challenge without falling into water");
	}

	public GameObject GetPlayerPos ()
	{
		return transform.GetChild (currentLevelNum - 1).GetChild (0).gameObject;
	}
}
