/*
 * Handles the player reaching the failure trigger. An active, still unused second-life perk is
 * consumed with a high jump instead of ending the level; otherwise the level stops as failed.
 */
using UnityEngine;

public class Restart : MonoBehaviour
{
    public bool isShowed;
    public LevelController levelController;

    // Use this for initialization
    void Start()
    {
        isShowed = false;

        levelController = GameObject.Find("Level Controller").GetComponent<LevelController>();
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Setting both flags tells PerksController the save happened, which starts its
            // cooldown. The null check lets the trigger still end the level when no perks
            // controller is set.
            if (levelController.perks != null && levelController.perks.isPerkSecondLiveActivated && !levelController.perks.secondLiveWasUsed)
            {
                levelController.perks.secondLiveWasUsed = true;
                levelController.perks.WAS_USED = true;
                collision.gameObject.GetComponent<FPSWalkerEnhanced>().SetHighJump();
            }
            else
            {
                GameObject.Find("Level Controller").GetComponent<LevelController>().StopLevel(false);
            }
        }
    }
}
