using UnityEngine;

[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class SimpleSmoothMouseLook : MonoBehaviour
{

    public Vector2 clampInDegrees = new Vector2(360, 180);
    public Vector2 sensitivity = new Vector2(2, 2);
    public Vector2 smoothing = new Vector2(3, 3);
    public bool lockCursor;

    public Vector2 targetDirection;
    public Vector2 targetCharacterDirection;

    public GameObject characterBody;

    public LevelController controller;

    public bool mouseSpeedBooster;

    private Vector2 _mouseAbsolute;
    private Vector2 _smoothMouse;

    void Start()
    {
        controller = GameObject.Find("Level Controller").GetComponent<LevelController>();
        mouseSpeedBooster = false;
        targetDirection = transform.localRotation.eulerAngles;

        if (characterBody)
        {
            targetCharacterDirection = characterBody.transform.localRotation.eulerAngles;
        }

        SetupSettings();
    }

    /// <summary>
    /// A stored value replaces the inspector value on both axes. It is read only once, at Start.
    /// </summary>
    void SetupSettings()
    {
        // Настройка из магазина (из PlayerPrefs )
        // Sensitivity
        if (PlayerPrefs.HasKey("MouseSensitivity"))
        {
            sensitivity = new Vector2(PlayerPrefs.GetFloat("MouseSensitivity"), PlayerPrefs.GetFloat("MouseSensitivity"));
        }

        // Smooth
        if (PlayerPrefs.HasKey("MouseSmooth"))
        {
            smoothing = new Vector2(PlayerPrefs.GetFloat("MouseSmooth"), PlayerPrefs.GetFloat("MouseSmooth"));
        }
    }

    void Update()
    {

        // The booster latches: once slow motion is seen active, it stays true for the life of this
        // component.
        if (controller.perks != null)
        {
            if (controller.perks.isPerkSlowMotionActivated)
            {
                mouseSpeedBooster = true;
            }
        }

        // Allow the script to clamp based on a desired target value.
        var targetOrientation = Quaternion.Euler(targetDirection);

        var targetCharacterOrientation = Quaternion.Euler(targetCharacterDirection);

        // Get raw mouse input for a cleaner reading on more sensitive mice.
        var mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));


        // Any touch replaces the mouse delta with the first touch's delta. Every pass of the loop
        // assigns the same value.
        foreach (Touch t in Input.touches)
        {
            // Delta
            mouseDelta = FixedTouchDelta(Input.touches[0]);
        }

        if (mouseSpeedBooster)
        {
            // The boost doubles the scale factor. With the defaults (sensitivity 2, smoothing 3)
            // the factor is 12 instead of 6.
            mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x * 2f * smoothing.x, sensitivity.y * 2f * smoothing.y));
        }
        else
        {
            mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));
        }



        // Interpolate mouse movement over time to apply smoothing delta.
        _smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f / smoothing.x);
        _smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f / smoothing.y);

        // Find the absolute mouse movement value from point zero.
        _mouseAbsolute += _smoothMouse;

        // Clamp and apply the local x value first, so as not to be affected by world transforms.
        if (clampInDegrees.x < 360)
        {
            _mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);
        }

        var xRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, targetOrientation * Vector3.right);
        transform.localRotation = xRotation;

        // Then clamp and apply the global y value.
        if (clampInDegrees.y < 360)
        {
            // Pitch is clamped after xRotation has already been built, so the clamp shows from the
            // next frame.
            _mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);
        }

        transform.localRotation *= targetOrientation;

        // If there's a character body that acts as a parent to the camera
        if (characterBody)
        {

            var yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, characterBody.transform.up);
            characterBody.transform.localRotation = yRotation;
            characterBody.transform.localRotation *= targetCharacterOrientation;
        }
        else
        {
            var yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(Vector3.up));
            transform.localRotation *= yRotation;
        }
    }

    /// <summary>
    /// Rescales the touch delta to this frame's duration. Example: a frame of 0.016 s and a touch
    /// delta of 0.032 s give 0.5. A zero touch deltaTime yields Infinity or NaN, which falls back
    /// to 1.
    /// </summary>
    public static Vector2 FixedTouchDelta(Touch aTouch)
    {
        float factor = (Time.deltaTime / aTouch.deltaTime);
        if (factor == 0 || float.IsNaN(factor) || float.IsInfinity(factor))
            factor = 1;
        return aTouch.deltaPosition * factor;
    }
}
