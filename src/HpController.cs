using UnityEngine;

/// <summary>
/// The level's parking spot. Temphealth is how long (seconds) the driven vehicle has waited in the
/// trigger; count is how many of the level's vehicles are parked. Gameplay reads a full spot in
/// Update, and LateUpdate hands on to the next vehicle.
/// </summary>
public class HpController : MonoBehaviour {
	public float Temphealth;
	public static int count;

	void OnTriggerStay (Collider other) {
		if (other.transform == FindObjectOfType<RCCCarCamera> ().playerCar)
			Temphealth += Time.deltaTime;
	}

	void LateUpdate () {
		if (Temphealth >= 1.04f) {
			count++;
			Temphealth = 0;
		}
	}
}
