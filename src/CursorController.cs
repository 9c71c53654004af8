/*
 * Locks or frees the mouse cursor and switches the SimpleSmoothMouseLook on Camera Look to match,
 * so mouse look runs only while the cursor is locked. Update applies the lockCursor state every
 * frame, and other code can set needChangeLockCursorState to flip it once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorController : MonoBehaviour {

    public bool lockCursor;
    public bool needChangeLockCursorState;

    // Update is called once per frame
    void Update() {

        if (lockCursor) {
            LockCursor();
        } else if(!lockCursor) {
            UnlockCursor();
        }

        // The flip also rewrites lockCursor, so the new state is the one reapplied from the next
        // frame on.
        if (needChangeLockCursorState) {
            if (lockCursor) {
                UnlockCursor();
            } else {
                LockCursor();
            }
            needChangeLockCursorState = false;
        }
    }

    public bool IsCursorLocked() {

        // Any one of the three sources reporting a lock is enough to count as locked.
        if (Cursor.lockState.Equals(CursorLockMode.Locked) || Screen.lockCursor || lockCursor) {
            return true;
        } else {
            return false;
        }

    }

    public void LockCursor() {
        // Without an object named Camera Look nothing changes, including the lockCursor field.
        if (GameObject.Find("Camera Look")) {
            GameObject.Find("Camera Look").GetComponent<SimpleSmoothMouseLook>().enabled = true;
            Cursor.lockState = CursorLockMode.Locked;
            Screen.lockCursor = true;
            lockCursor = true;
        }
    }

    public void UnlockCursor() {
        if (GameObject.Find("Camera Look")) {
            GameObject.Find("Camera Look").GetComponent<SimpleSmoothMouseLook>().enabled = false;
            Cursor.lockState = CursorLockMode.None;
            Screen.lockCursor = false;
            lockCursor = false;
        }
    }

}
