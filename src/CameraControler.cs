using UnityEngine;

/// <summary>
/// Scene singleton on the camera. Each view is an offset from the followed vehicle; view 0 is the
/// start view and view 1 the driving view.
/// </summary>
public class CameraControler : MonoBehaviour
{
	public Vector3[] views;
	private int currentView;
	private GameObject target;

	private static CameraControler _instance;
	public static CameraControler Instance { get { return _instance; } }

	void Awake ()
	{
		if (_instance != null && _instance != this) {
			Destroy (this.gameObject);
			return;
		}
		_instance = this;
	}

	void Update ()
	{
		if (target != null) {
			transform.position = target.transform.position + views [currentView];
		}
	}

	public void DefaultCameraPos (GameObject vehicle)
	{
		target = vehicle;
		CameraPos (0);
	}

	public void CameraPos (int view)
	{
		currentView = view;
	}

	/// <summary>
	/// After the last view it goes back to the driving view, not the start view.
	/// </summary>
	public void ChangeCamera ()
	{
		if (currentView + 1 < views.Length) {
			CameraPos (currentView + 1);
		} else {
			CameraPos (1);
		}
	}
}
