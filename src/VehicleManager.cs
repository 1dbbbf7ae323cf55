/*
 * Scene singleton that shows the vehicle picked on the selection screen and places it at the level
 * start. Start uses the saved "vehicle" index as a child index of this object, tags that child
 * "Vehicle", copies LevelManager's start pose onto it and passes it to the camera. Freeze and
 * reset work by toggling its Rigidbody's isKinematic.
 */
using UnityEngine;

public class VehicleManager : MonoBehaviour {
    
	public GameObject currentVehicle;

	private static VehicleManager _instance;
	public static VehicleManager Instance { get { return _instance; } }

	void Awake(){
		if(_instance != null && _instance != this)  
		{
			Destroy (this.gameObject);
			return;
		}
		_instance = this;
	}
	// Use this for initialization
	void Start () {
		ChangeVehicle (PlayerPrefs.GetInt ("vehicle"));
		    }
	void ChangeVehicle(int index){
		currentVehicle = transform.GetChild (index).gameObject;
		currentVehicle.SetActive (true);
        currentVehicle.tag = "Vehicle";
        currentVehicle.transform.position = LevelManager.Instance.GetPlayerPos().transform.position;
        currentVehicle.transform.rotation = LevelManager.Instance.GetPlayerPos().transform.rotation;
        CameraControler.Instance.DefaultCameraPos (currentVehicle);
	}

	public void FreezeVehicle(bool isFreeze){
		if (isFreeze) {
			currentVehicle.GetComponent<Rigidbody>().isKinematic = true;
		} else {
			currentVehicle.GetComponent<Rigidbody>().isKinematic = false;
		}
	}

	/// <summary>
	/// Without a reset point nothing happens. Physics is off while the vehicle jumps to the reset
	/// pose and for half a second after. Invoke restores it by calling Reset by name, so renaming
	/// Reset would stop physics from ever coming back.
	/// </summary>
	public void ResetCycle(){
		if (CycleWorking.Instance.ResetPosition != null) {
			currentVehicle.GetComponent<Rigidbody> ().isKinematic = true;
			Invoke ("Reset", 0.5f);
			currentVehicle.transform.position = CycleWorking.Instance.ResetPosition.position;
			currentVehicle.transform.rotation = CycleWorking.Instance.ResetPosition.rotation;
		}
	}
	void Reset(){
		currentVehicle.GetComponent<Rigidbody> ().isKinematic = false;
	}
}
