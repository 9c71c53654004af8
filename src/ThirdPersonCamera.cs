/*
 * Places this camera behind and above the player, and moves it further out as speed rises. Update
 * eases the speed read from FPSWalkerEnhanced and maps 0–20 linearly from the min offsets to the
 * max offsets.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour
{
    public GameObject player;
    public float playerSpeed = 0f;


    public float currentPosY;
    public float currentPosZ;

    public float minPosY;
    public float minPosZ;

    public float maxPosY;
    public float maxPosZ;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        transform.localPosition = new Vector3(0f, minPosY, minPosZ);
    }

    void Update()
    {
        playerSpeed = Mathf.Lerp(playerSpeed, player.GetComponent<FPSWalkerEnhanced>().playerSpeed, Time.deltaTime * 1f);

        float tempYPlayerSpeed = Mathf.Clamp(playerSpeed, 0f, 20f);
        float tempYDistance = maxPosY - minPosY;
        float tempYFactor = tempYDistance / 20f;
        currentPosY = minPosY + (tempYPlayerSpeed * tempYFactor);

        float tempZPlayerSpeed = Mathf.Clamp(playerSpeed, 0f, 20f);
        float tempZDistance = Mathf.Abs(maxPosZ) - Mathf.Abs(minPosZ);
        float tempZFactor = tempZDistance / 20f;
        // With minPosZ -5 and maxPosZ -8, the factor is 0.15, so speed 20 gives -8.
        currentPosZ = minPosZ - (tempZPlayerSpeed * tempZFactor);

        transform.localPosition = new Vector3(0f, currentPosY, currentPosZ);
    }
}
