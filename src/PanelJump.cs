/*
 * Gives the player one high jump after touching this panel. The jump is applied in FixedUpdate,
 * and done keeps it from repeating.
 */
using UnityEngine;

public class PanelJump : MonoBehaviour {
	public bool done;
	public bool isTriggered;
	public LevelController levelController;

	// Use this for initialization
	void Start () {
		done = false;
		isTriggered = false;
        levelController = GameObject.Find("Level Controller").GetComponent<LevelController>();
	}
	
	void FixedUpdate () {
		// While paused, the trigger stays remembered, and the jump fires once play resumes.
		if (levelController.isPaused) {
			return;
		}

		if (isTriggered && !done) {
			GameObject.FindWithTag("Player").GetComponent<FPSWalkerEnhanced>().SetHighJump();
			done = true;
		}
	}

	void OnTriggerEnter(Collider collision) {

		if (collision.gameObject.name == "Player") {
			isTriggered = true;
		}
	}
}
