/*
 * Refreshes a perk shop button every 20th frame. It is clickable only when the player can afford
 * it and PlayerPrefs does not mark it as owned (value 1). A click always goes to
 * ShopController.Buy, and each refresh pushes the item to its child ShopItemState.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPerk : ItemShop {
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

			if ((shop.GetMoney() >= price) && !inInventory) {
				button.interactable = true;
			} else {
				button.interactable = false;
			}

			state = GetComponentInChildren<ShopItemState> ();
			state.SetState (GetComponent<ItemShop> ());
		}
	}

	public void OnButtonClick() {
		GameObject.Find("Level Controller").GetComponent<ShopController>().Buy(GetComponent<ItemPerk>());
	}
}
