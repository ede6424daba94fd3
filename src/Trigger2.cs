using UnityEngine;

/// <summary>
/// A zone the driver must keep out of: a vehicle driving in sets fail, and Gameplay fails the level.
/// </summary>
public class Trigger2 : MonoBehaviour {
	public static bool fail;

	void OnTriggerEnter (Collider other) {
		fail = true;
	}
}
