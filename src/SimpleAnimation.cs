/*
 * Swings the head, hands and legs between two sets of Euler rotations, switching the target set
 * each time the player leaves the ground. The grounded state comes from FPSWalkerEnhanced, and its
 * bhop_factor scales how fast each limb turns toward its target, so the pose changes faster the
 * higher that factor is.
 */
using UnityEngine;

public class SimpleAnimation : MonoBehaviour {

    public Transform head;
    public Vector3 _headBASE, _headMOD;
    /// <summary>
    /// Target rotations start as zero vectors, so limbs ease toward the identity rotation until the
    /// first takeoff.
    /// </summary>
    Vector3 fromToH;

    public Transform handLeft;
    public Vector3 _handLeftBASE, _handLeftMOD;
    Vector3 fromToHL;

    public Transform handRight;
    public Vector3 _handRightBASE, _handRightMOD;
    Vector3 fromToHR;

    public Transform legLeft;
    public Vector3 _legLeftBASE, _legLeftMOD;
    Vector3 fromToLL;

    public Transform legRight;
    public Vector3 _legRightBASE, _legRightMOD;
    Vector3 fromToLR;

    public FPSWalkerEnhanced playerController;

    /// <summary>
    /// Step is 0 when the next takeoff aims at the BASE set and 1 when it aims at the MOD set.
    /// </summary>
    int step;
    public bool grounded;

    // Use this for initialization
    void Start () {
        playerController = GameObject.FindWithTag("Player").GetComponent<FPSWalkerEnhanced>();
        step = 0;
        grounded = false;
    }
	
	// Update is called once per frame
	void Update () {

        // Only a change in grounded state is handled, and only a takeoff swaps targets; landing
        // just updates the cached flag.
        if (grounded != playerController.GetIsGrounded) {
            grounded = playerController.GetIsGrounded;
            if (!grounded) {
                if (step == 0) {

                    fromToH = _headBASE;
                    fromToHL = _handLeftBASE;
                    fromToHR = _handRightBASE;
                    fromToLL = _legLeftBASE;
                    fromToLR = _legRightBASE;

                    step = 1;
                } else {
                    fromToH = _headMOD;
                    fromToHL = _handLeftMOD;
                    fromToHR = _handRightMOD;
                    fromToLL = _legLeftMOD;
                    fromToLR = _legRightMOD;

                    step = 0;
                }
            }
        }

        // The lerp fraction is frame time times 5 times bhop_factor, so a frame of 0.02 with a
        // factor of 1.25 closes 12.5% of the remaining angle, and a factor of 0 holds the pose
        // still.
        head.localRotation = Quaternion.Lerp(head.localRotation, Quaternion.Euler(fromToH), Time.deltaTime * 5 * playerController.bhop_factor);

        handLeft.localRotation = Quaternion.Lerp(handLeft.localRotation, Quaternion.Euler(fromToHL), Time.deltaTime * 5 * playerController.bhop_factor);

        handRight.localRotation = Quaternion.Lerp(handRight.localRotation, Quaternion.Euler(fromToHR), Time.deltaTime * 5 * playerController.bhop_factor);

        legLeft.localRotation = Quaternion.Lerp(legLeft.localRotation, Quaternion.Euler(fromToLL), Time.deltaTime * 5 * playerController.bhop_factor);

        legRight.localRotation = Quaternion.Lerp(legRight.localRotation, Quaternion.Euler(fromToLR), Time.deltaTime * 5 * playerController.bhop_factor);


    }
}
