/*
 * It holds the background music source and the effects source, and exposes the most recently
 * awoken instance. Start applies the stored on/off settings, where 1 means off. Each one-shot clip
 * method plays only when "sound" is not 1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance;

	public AudioSource backGroundMusicSource;
	public AudioSource generalMusicSource;
	public AudioClip clickSound;
	public AudioClip StarPickUpClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelStartClip;

	public static SoundManager Instance {
		get { 
			return _instance; 
		}	
	}

	void Awake ()
	{
		// The instance is assigned unconditionally, so a newer SoundManager replaces the older one
		// as Instance without either being destroyed.
		_instance = this;
	}

	void Start() {
		if (PlayerPrefs.GetInt ("sound") == 1) {
			Instance.StopSound (true);
		} else {
			Instance.StopSound (false);
		}

		if (PlayerPrefs.GetInt ("music") == 1) {
			Instance.StopMusic (true);
		} else {
			Instance.StopMusic (false);
		}
	}

	/// <summary>
	/// This stops or restarts both sources together, whatever the stored sound and music settings
	/// are.
	/// </summary>
	public void StopAllSounds(bool isStop) {
		if (isStop) {
			backGroundMusicSource.Stop ();
			generalMusicSource.Stop ();
		} else {
			backGroundMusicSource.Play ();
			generalMusicSource.Play ();	
		}
	}

	public void StopMusic(bool isStop) {
		if (isStop) {
			backGroundMusicSource.Stop ();
		} else {
			backGroundMusicSource.Play ();
		}
	}

	public void StopSound(bool isStop) {
		if (isStop) {			
			generalMusicSource.Stop ();
		} else {			
			generalMusicSource.Play ();	
		}
	}

	public void ClickSoundPlay ()
	{
		// Clicks and other effects share generalMusicSource, so one PlayOneShot can overlap
		// another.
		if (PlayerPrefs.GetInt ("sound") != 1)
			generalMusicSource.PlayOneShot (clickSound);

	}

	public void StarPickUpSoundPlay ()
	{
		if (PlayerPrefs.GetInt ("sound") != 1)
			generalMusicSource.PlayOneShot (StarPickUpClip);

	}

	public void LevelCompleteSoundPlay ()
	{
		if (PlayerPrefs.GetInt ("sound") != 1)
			generalMusicSource.PlayOneShot (LevelCompleteClip);
	}

	public void LevelStartSoundPlay ()
	{
		if (PlayerPrefs.GetInt ("sound") != 1)
			generalMusicSource.PlayOneShot (LevelStartClip);
	}
}
