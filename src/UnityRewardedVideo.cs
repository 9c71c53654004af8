using UnityEngine;

/// <summary>
/// The free-coins offer: a video watched to the end pays the reward into the stored balance.
/// </summary>
public class UnityRewardedVideo : MonoBehaviour {

    public GameObject rewardedVid;
    public int reward = 50;

    public void AddCoins() {
        ShopController shop = GetComponent<ShopController>();
        PlayerPrefs.SetInt(ShopController.MONEY_TAG, shop.GetMoney() + reward);
        // The shop re-reads the balance and shows it on its next Update.
        shop.markDirty = true;
    }
}
