/*
 * A panel that fades and then disappears after the player touches it. Entering the trigger starts
 * a per-frame countdown from maxLiveTime, the emission of its glowing materials drops linearly
 * with that count, and the object is destroyed when the count reaches zero. The countdown holds
 * while the level is paused.
 */
using UnityEngine;

public class Panel : MonoBehaviour {
	new private Renderer renderer;
	public Color color;
	public int maxLiveTime;
	public int liveTime;
	public float maxEmission;
	public float emission;
	public bool isTriggered;
	public LevelController levelController;
	// Use this for initialization
	void Start () {
		renderer = GetComponent<Renderer> ();
		color = Color.red;
		liveTime = maxLiveTime;
		emission = maxEmission;
		isTriggered = false;
		levelController = GameObject.Find ("Level Controller").GetComponent<LevelController> ();
	}

	// Update is called once per frame
	void Update () {
        if (levelController.isPaused)
        {
            return;
        }

		if (isTriggered) {
			// With maxLiveTime 0 the panel is destroyed on its first triggered frame, before the
			// division below is reached.
			if (liveTime > 0) {
				liveTime--;

				// Example: maxEmission 2 and maxLiveTime 100 give 0.02 per frame, so after the
				// first step (liveTime 99) the emission is red times 1.98.
				float emissionPerFrame = maxEmission / maxLiveTime;
				float emission = emissionPerFrame * liveTime;

				Color finalColor = color * emission;

				if (renderer.materials != null) {
					foreach (Material material in renderer.materials) {
						// Only materials that already have a non-black emission are changed, so
						// non-glowing materials keep their look.
						if ((material.GetColor ("_EmissionColor").r > 0f) || (material.GetColor ("_EmissionColor").g > 0f) || (material.GetColor ("_EmissionColor").b > 0f)) {
							material.SetColor ("_EmissionColor", finalColor);
						}
					}
				}
			} else {
				Destroy (gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider collision) {

		if (collision.gameObject.name == "Player") {
			isTriggered = true;
		}
	}
}
