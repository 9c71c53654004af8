using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the default video ad when one is ready.
/// </summary>
public class UnityAdsDefault : MonoBehaviour {

    public void ShowAd() {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
    }
}
