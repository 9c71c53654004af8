/*
 * Hides every barrier on start, then shrinks the block more as the level builder's SCORE grows,
 * capping how far it shrinks.
 */
using UnityEngine;

public class BlockData : MonoBehaviour {

    public int id;
    public GameObject[] barriers;
    public LevelBuilder levelBuilder;

	// Use this for initialization
	void Start () {
        levelBuilder = GameObject.Find("Level Constructor").GetComponent<LevelBuilder>();
        foreach (GameObject barrier in barriers) {
            barrier.SetActive(false);
        }

        // SCORE is cast before dividing so fractions survive, and the result is capped at 0.7.
        float difficulty = (float)levelBuilder.SCORE / 1000;
        if (difficulty > 0.7) {
            difficulty = 0.7f;
        }

        // Above 0.2 the scale is set outright to 1.2 minus difficulty (SCORE 500 gives 0.7, and
        // the cap keeps it at 0.5 or more); otherwise difficulty is subtracted from the current
        // scale (SCORE 100 takes 0.1 off each axis).
        if(difficulty > 0.2) {
            transform.localScale = new Vector3(1 - difficulty + 0.2f, 1 - difficulty + 0.2f, 1 - difficulty + 0.2f);
        } else {
            transform.localScale = new Vector3(transform.localScale.x - difficulty, transform.localScale.y - difficulty, transform.localScale.z - difficulty);
        }

        

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
