/*
 * Drives one model-skin shop button: every 20th frame it re-reads ownership (PlayerPrefs value 1
 * under itemID) and whether this model is equipped, sets the button from that and the shop's
 * money, then pushes the item to its child ShopItemState. A click equips an owned model or asks
 * ShopController to buy it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemModel : ItemShop {
	void Start() {
		Button button = GetComponent<Button>();
		button.onClick.AddListener(OnButtonClick); 
	}

	void Update() {
		localUpdater++;

		// localUpdater starts at 0, so the first refresh happens on frame 20; until then the
		// button keeps its scene state.
		if (localUpdater % 20 == 0) {
			button = GetComponent<Button> ();
			shop = GameObject.Find ("Level Controller").GetComponent<ShopController> ();

			if (PlayerPrefs.HasKey (itemID)) {
				inInventory = PlayerPrefs.GetInt (itemID) == 1 ? true : false;
			} else {
				inInventory = false;
			}

			if (inInventory) {
				isWeared = PlayerPrefs.GetString ("MODEL_ID") == ("MODEL_" + itemID) ? true : false;

				if (isWeared) {
					button.interactable = false;
				} else {
					button.interactable = true;
				}
			} else {
				// Marking DEFAULT as owned does not change inInventory for this pass; it shows as
				// owned on the next refresh, 20 frames later.
				if(itemID == "DEFAULT")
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
				GameObject.Find ("Level Controller").GetComponent<ShopController> ().Wear (GetComponent<ItemModel> (), 1);
			}
		} else {
			GameObject.Find ("Level Controller").GetComponent<ShopController> ().Buy (GetComponent<ItemModel>());
		}
	}
}
