/*
 * Ends the level as a success when the player enters this trigger, then destroys the scene object
 * named Restart.
 */
using UnityEngine;

public class StopTimer : MonoBehaviour {
	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.name == "Player") {
			GameObject.Find ("Level Controller").GetComponent<LevelController> ().StopLevel (true);
			Destroy(GameObject.Find("Restart"));
		}
	}

	private void HandleAds () {
		int rand = Random.Range (0, 15);

		if (rand == 13){
			GetComponent<UnityAdsDefault>().ShowAd();
		}
	}
}
