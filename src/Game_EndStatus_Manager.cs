using UnityEngine;

/// <summary>
/// Sits on each level's finish trigger and ends the level; the active level's copy is the scene
/// singleton.
/// </summary>
public class Game_EndStatus_Manager : MonoBehaviour
{
	private static Game_EndStatus_Manager _instance;
	public static Game_EndStatus_Manager Instance { get { return _instance; } }

	void Awake ()
	{
		if (_instance != null && _instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			_instance = this;
		}
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.gameObject.tag == "Player") {
			LevelComplete ();
		}
	}

	public void LevelFail ()
	{
		UIManager.Instance.GameFail ();
	}

	/// <summary>
	/// Advances the mode's stored level, so Next plays the following one and Restart_LevelComplete
	/// steps back to this one; the next level unlocks, up to the tenth.
	/// </summary>
	public void LevelComplete ()
	{
		string mode = "Mode" + PlayerPrefs.GetInt ("Mode");
		int levelno = PlayerPrefs.GetInt (mode + "levelno") + 1;
		PlayerPrefs.SetInt (mode + "levelno", levelno);
		if (PlayerPrefs.GetInt (mode + "unlocklevelno") < levelno && levelno <= 10) {
			PlayerPrefs.SetInt (mode + "unlocklevelno", levelno);
		}
		SoundManager.Instance.LevelCompleteSoundPlay ();
		UIManager.Instance.GameComplete ();
	}
}
