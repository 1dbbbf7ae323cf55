/*
 * It plays the barrier animation on its second child forward when a Player-tagged collider enters
 * the trigger, and backward when that collider leaves.
 */
using UnityEngine;

public class ParkingBarrierAnim : MonoBehaviour
{
	private Animation anim;

	void Start ()
	{	
		anim = transform.GetChild (1).gameObject.GetComponent<Animation> ();
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.gameObject.tag == "Player") {
			anim ["ParkingBarrierAnimation"].speed = 1;
			anim.Play ();
		}
	}

	void OnTriggerExit (Collider coll)
	{
		if (coll.gameObject.tag == "Player") {
			anim ["ParkingBarrierAnimation"].speed = -1;
			// Speed -1 with time set to the clip length makes the clip run from its end back to
			// its start.
			anim ["ParkingBarrierAnimation"].time = anim ["ParkingBarrierAnimation"].length;
			anim.Play ();
		}
	}
}
