/*
 * Keeps the Bloom_Settings preference in step with a UI Toggle, storing 1 for on and 0 for off.
 * Start loads the saved state into the toggle, and Update polls the toggle each frame and saves
 * when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonToggle : MonoBehaviour {

    public int localBloomInt;
    public bool localBloom;
    public Toggle toggle;

    // Use this for initialization
    void Start() {
        toggle = this.GetComponent<Toggle>();
        if (PlayerPrefs.HasKey("Bloom_Settings")) {
            localBloomInt = PlayerPrefs.GetInt("Bloom_Settings");
            // Any stored value other than 1 counts as off.
            localBloom = toggle.isOn = localBloomInt == 1 ? true : false;
        } else {
            // With no stored key, localBloom stays false, so a toggle that starts on is saved as 1
            // on the first Update.
            PlayerPrefs.SetInt("Bloom_Settings", 0);
        }
    }

    // Update is called once per frame
    void Update() {
        // localBloom caches the last saved state, so the preference is written only once per
        // change rather than every frame.
        if (localBloom != toggle.isOn) {
            // player change toggle, UPDATE settings
            UpdateState();
            localBloom = toggle.isOn;
        }
    }

    void UpdateState() {
        PlayerPrefs.SetInt("Bloom_Settings", toggle.isOn ? 1 : 0);
    }
}
