using UnityEngine;

public class CameraFly : MonoBehaviour {

    public float speed;
    public float smoothness;

    // Use this for initialization
    void Start() {
        // Resets the time scale in case an earlier scene left the game paused or slowed.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update() {
        // Aims one degree ahead on the yaw axis each frame, so the camera keeps turning at a rate
        // set by speed times smoothness.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, transform.rotation.eulerAngles.y + 1, 0), Time.deltaTime * speed * smoothness);
    }
}
