using UnityEngine;

[RequireComponent(typeof(CharacterController))]

public class FPSWalkerEnhanced : MonoBehaviour {

    public LevelController levelController;

    public bool isInfinity;

    public Vector3 vec;

    public float bhop_factor;
    public float bhop_factor_timer;

    private bool grounded = false;
    public bool mobile_test_jump = true;

    public float walkSpeed = 6.0f;
    public bool limitDiagonalSpeed = true;
    public float jumpSpeed = 8.0f;
    public float jumpHighSpeed = 25.0f;
    public float gravity = 20.0f;
    public float fallingDamageThreshold = 10.0f;
    public bool slideWhenOverSlopeLimit = false;
    public bool slideOnTaggedObjects = false;
    public float slideSpeed = 12.0f;
    public bool airControl = false;
    public int antiBunnyHopFactor;
    public float playerSpeed;
    private Vector3 moveDirection = Vector3.zero;

    private CharacterController controller;
    private Transform myTransform;
    private float speed;
    private RaycastHit hit;
    private float fallStartLevel;
    private bool falling;
    private float slideLimit;
    private float rayDistance;
    private Vector3 contactPoint;
    private bool playerControl = false;
    private int jumpTimer;
    private bool highJump = false;
    public float antiBumpFactor = 0.75f;

    public AudioClip[] stepSounds;
    public AudioSource source;
    private bool playStepSound;

    void Start() {
        levelController = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>();
        controller = GetComponent<CharacterController>();
        myTransform = transform;
        speed = walkSpeed;
        // Half the height plus the radius reaches just past the bottom of the capsule, so the ray
        // hits only ground directly underfoot.
        rayDistance = controller.height * .5f + controller.radius;
        slideLimit = controller.slopeLimit - .1f;
        jumpTimer = antiBunnyHopFactor;
        source = GameObject.Find("Step Audio Source").GetComponent<AudioSource>();
        playStepSound = false;

        // Endless mode starts with some momentum built up.
        if (isInfinity) {
            bhop_factor = 0.6f;
        }
    }

    void FixedUpdate() {

        if (levelController.levelIsDone) {
            return;
        }

        // The gravity perk halves gravity, from 20 to 10.
        if(levelController.perks != null) {
            if (levelController.perks.isPerkGravityActivated) {
                gravity = 10f;
            } else {
                gravity = 20f;
            }
        }

        float inputX = Input.GetAxis("Horizontal");
        float inputY = Input.GetAxis("Vertical");
        // In this mode forward input is always full, so the player runs ahead without input.
        if (mobile_test_jump) {
            inputY = 1f;
        }
        // If both horizontal and vertical are used simultaneously, limit speed (if allowed), so the total doesn't exceed normal move speed
        float inputModifyFactor = (inputX != 0.0f && inputY != 0.0f && limitDiagonalSpeed) ? .7071f : 1.0f;

        if (grounded) {
            //sound

            if (playStepSound) {
                int randomIndex = Random.Range(0, stepSounds.Length);
                source.PlayOneShot(stepSounds[randomIndex]);
                playStepSound = false;
            }

            bool sliding = false;
            // See if surface immediately below should be slid down. We use this normally rather than a ControllerColliderHit point,
            // because that interferes with step climbing amongst other annoyances
            if (Physics.Raycast(myTransform.position, -Vector3.up, out hit, rayDistance)) {
                if (Vector3.Angle(hit.normal, Vector3.up) > slideLimit)
                    sliding = true;
            }
            // However, just raycasting straight down from the center can fail when on steep slopes
            // So if the above raycast didn't catch anything, raycast down from the stored ControllerColliderHit point instead
            else {
                // The ray starts one unit above the last contact point so it cannot begin inside
                // the surface.
                Physics.Raycast(contactPoint + Vector3.up, -Vector3.up, out hit);
                if (Vector3.Angle(hit.normal, Vector3.up) > slideLimit)
                    sliding = true;
            }

            if (falling) {
                falling = false;
            }

            speed = walkSpeed;

            // Momentum is capped while grounded, at 1.25 in levels and 2 in endless mode.
            float maxBhopFactor = GetMaxBhopFactor();
            if (bhop_factor > maxBhopFactor) {
                bhop_factor = maxBhopFactor;
            }

            // If sliding (and it's allowed), or if we're on an object tagged "Slide", get a vector pointing down the slope we're on
            if ((sliding && slideWhenOverSlopeLimit) || (slideOnTaggedObjects && hit.collider.tag == "Slide")) {
                Vector3 hitNormal = hit.normal;
                moveDirection = new Vector3(hitNormal.x, -hitNormal.y, hitNormal.z);
                Vector3.OrthoNormalize(ref hitNormal, ref moveDirection);
                moveDirection *= slideSpeed;
                playerControl = false;
            }
            // Otherwise recalculate moveDirection directly from axes, adding a bit of -y to avoid bumping down inclines
            else {
                moveDirection = new Vector3(inputX * inputModifyFactor, -antiBumpFactor, inputY * inputModifyFactor);
                moveDirection = myTransform.TransformDirection(moveDirection) * speed;
                playerControl = true;
            }

            // Jump! But only if the jump button has been released and player has been grounded for a given number of frames
            bhop_factor_timer = jumpTimer;
            // In this mode a jump fires whenever the timer is not 0; otherwise the jump button
            // must be released to count grounded frames.
            if (mobile_test_jump ? jumpTimer == 0 : !Input.GetButton("Jump")) {
                jumpTimer++;
            }
            else if (jumpTimer >= antiBunnyHopFactor) {
                // Each jump adds momentum; from 0 in levels it takes 10 steps of 0.125 to reach
                // the 1.25 cap.
                if (isInfinity) {
                    bhop_factor += 0.1f;
                } else {
                    bhop_factor += 0.125f;
                }

                moveDirection.y = jumpSpeed;
                jumpTimer = 0;
            }

            // Staying on the ground for more than 5 frames halves the momentum each frame, so
            // hesitating loses it fast.
            if (jumpTimer > 5 ) {
                bhop_factor /= 2;
            }
            
        } else {
            // Arms a step sound that plays on the first grounded frame, giving one sound per
            // landing.
            playStepSound = true;

            // If we stepped over a cliff or something, set the height at which we started falling
            if (!falling) {
                falling = true;
                fallStartLevel = myTransform.position.y;
            }
            
            // If air control is allowed, check movement but don't touch the y component
            if (airControl && playerControl) {
                // Air movement is scaled by bhop_factor; a factor of 0 falls back to plain walk
                // speed so the player can still move.
                if (bhop_factor > 0f) {
                    moveDirection.x = inputX * inputModifyFactor * speed * bhop_factor;
                    moveDirection.z = inputY * inputModifyFactor * speed * bhop_factor;
                } else {
                    moveDirection.x = inputX * inputModifyFactor * speed;
                    moveDirection.z = inputY * inputModifyFactor * speed;
                }
                moveDirection = myTransform.TransformDirection(moveDirection);
                
            }
        }
        
        // Jump to a high speed
        if (highJump) {
            moveDirection.y = jumpHighSpeed;
            highJump = false;
        }
        
        // Apply gravity
        moveDirection.y -= gravity * Time.deltaTime;
        playerSpeed = moveDirection.magnitude;

        // Move the controller, and set grounded true or false depending on whether we're standing on something
        grounded = (controller.Move(moveDirection * Time.deltaTime) & CollisionFlags.CollidedBelow) != 0;
    }

    float GetMaxBhopFactor() {
        if (isInfinity) {
            return 2f;
        }

        return 1.25f;
    }

    void Update() {
    }

    void OnControllerColliderHit(ControllerColliderHit hit) {
        contactPoint = hit.point;
    }

    public void MobileStartJump() {
        // Turns the automatic run-and-jump mode on or off.
        mobile_test_jump = !mobile_test_jump;
    }

    public void SetHighJump() {
        highJump = true;
    }

    public bool GetIsGrounded {
        get { return grounded; }
    }
}
