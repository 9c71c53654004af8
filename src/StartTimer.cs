/*
 * Starts the level when the player leaves this trigger volume, not when entering it.
 */
using UnityEngine;

public class StartTimer : MonoBehaviour {
	void OnTriggerExit(Collider collision) {
		if (collision.gameObject.name == "Player")
			GameObject.Find ("Level Controller").GetComponent<LevelController> ().StartLevel ();
	}
}
