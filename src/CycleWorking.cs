using UnityEngine;

/// <summary>
/// Scene singleton holding where a reset puts the bike back; it starts at the level's start point.
/// </summary>
public class CycleWorking : MonoBehaviour
{
	public Transform ResetPosition;

	private static CycleWorking _instance;
	public static CycleWorking Instance { get { return _instance; } }

	void Awake ()
	{
		if (_instance != null && _instance != this) {
			Destroy (this.gameObject);
			return;
		}
		_instance = this;
	}

	void Start ()
	{
		ResetPosition = LevelManager.Instance.GetPlayerPos ().transform;
	}
}
