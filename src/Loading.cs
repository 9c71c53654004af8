/*
 * Keeps a single persistent loader across scene loads: the first instance survives and opens scene
 * 1, and any later copy is destroyed immediately in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
	public static bool spawned = false;

	void Awake ()
	{
		if (!spawned) {
			DontDestroyOnLoad (this.gameObject);
			spawned = true;
		} else {
			DestroyImmediate (this.gameObject);
		} 
	}

	// Use this for initialization
	void Start () {
		if (spawned)
			SceneManager.LoadScene (1);
	}
}
