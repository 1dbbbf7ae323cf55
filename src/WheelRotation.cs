using UnityEngine;

/// <summary>
/// Spins by wheelSpeed degrees each frame on local X, so speed follows frame rate. For example, 10
/// at 60 fps is 600° per second.
/// </summary>
public class WheelRotation : MonoBehaviour
{
	//Speed of rotation. 
	public float wheelSpeed = 10f;

	// Update is called once per frame
	void Update ()
	{
		//Rotating the wheels
		transform.Rotate (new Vector3 (wheelSpeed, 0f, 0f));
	}
}
