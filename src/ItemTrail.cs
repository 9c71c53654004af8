/*
 * Drives one trail shop button the same way ItemModel drives model buttons. It uses the TRAIL_ID
 * key and the TRAIL_ prefix: an equipped trail disables the button, an owned one enables it, and
 * an unowned one is enabled only if affordable. A click equips an owned trail or buys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTrail : ItemShop {
	void Start() {
		Button button = GetComponent<Button>();
		button.onClick.AddListener(OnButtonClick); 
	}

	void Update() {
		localUpdater++;

		if (localUpdater % 20 == 0) {
			button = GetComponent<Button> ();
			shop = GameObject.Find ("Level Controller").GetComponent<ShopController> ();

			if (PlayerPrefs.HasKey (itemID)) {
				inInventory = PlayerPrefs.GetInt (itemID) == 1 ? true : false;
			} else {
				inInventory = false;
			}

			if (inInventory) {
				isWeared = PlayerPrefs.GetString ("TRAIL_ID") == ("TRAIL_" + itemID) ? true : false;

				if (isWeared) {
					button.interactable = false;
				} else {
					button.interactable = true;
				}
			} else {
				// Only ITEM_DEFAULT is granted for free, and it counts as owned from the next
				// refresh onward, 20 frames later.
				if(itemID == "ITEM_DEFAULT")
				{
					PlayerPrefs.SetInt(itemID, 1);
				}

				if (shop.GetMoney () >= price) {
					button.interactable = true;
				} else {
					button.interactable = false;
				}
			}

			state = GetComponentInChildren<ShopItemState> ();
			state.SetState (GetComponent<ItemShop> ());
		}
	}

	public void OnButtonClick() {
		if (inInventory) {
			if (!isWeared) {
				// Passes 0 here, where ItemModel passes 1 for the same Wear call.
				GameObject.Find ("Level Controller").GetComponent<ShopController> ().Wear (GetComponent<ItemTrail> (), 0);
			}
		} else {
			GameObject.Find ("Level Controller").GetComponent<ShopController> ().Buy (GetComponent<ItemTrail>());
		}
	}
}
