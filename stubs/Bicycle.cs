// Stand-in for the bicycle physics package: the control hub that GameController writes, and the
// bike, which reads its reverse flag each frame. It moves nothing.
using UnityEngine;

public class controlHub : MonoBehaviour
{
	public float Vertical;
	public float Horizontal;
	public bool rearBrakeOn;
	public bool restartBike;
	public bool reverse;
}

public class bicycle_code : MonoBehaviour
{
	public static bicycle_code Instance;
	public bool isReverseOn;

	void Awake ()
	{
		Instance = this;
	}

	void Update ()
	{
		isReverseOn = FindObjectOfType<controlHub> ().reverse;
	}
}
