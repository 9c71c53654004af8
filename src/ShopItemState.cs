/*
 * Colors a shop button and sets its child label from an item's type, ownership, worn flag and the
 * shop's money: green or red price for buyable items, blue "Wear" or grey "Weared" for owned
 * trails and models.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemState : MonoBehaviour {

	/// <summary>
	/// Set only in Start, so SetState must not run before Start.
	/// </summary>
	private Image image;

	void Start () {
		image = GetComponent<Image> ();
	}

	public void SetState(ItemShop item){
		// Perks never check inInventory, so they always show a price.
		if (item is ItemPerk) {
			// Equal money counts as affordable: money 50, price 50 gives green.
			if (item.shop.GetMoney () >= item.price) {
				GetComponentInChildren<Text> ().text = item.price + "$";
				image.color = Color.green;
			} else {
				GetComponentInChildren<Text> ().text = item.price + "$";
				image.color = Color.red;
			}
		} else if (item is ItemTrail) {
			// Owned items skip the money check entirely.
			if(item.inInventory){
				if (item.isWeared) {
					GetComponentInChildren<Text> ().text = "Weared";
					image.color = Color.grey;
				} else {
					GetComponentInChildren<Text> ().text = "Wear";
					image.color = Color.blue;
				}
			}else if (item.shop.GetMoney () >= item.price) {
				GetComponentInChildren<Text> ().text = item.price + "$";
				image.color = Color.green;
			} else {
				GetComponentInChildren<Text> ().text = item.price + "$";
				image.color = Color.red;
			}
		} else if (item is ItemModel) {
			if(item.inInventory){
				if (item.isWeared) {
					GetComponentInChildren<Text> ().text = "Weared";
					image.color = Color.grey;
				} else {
					GetComponentInChildren<Text> ().text = "Wear";
					image.color = Color.blue;
				}
			}else if (item.shop.GetMoney () >= item.price) {
				GetComponentInChildren<Text> ().text = item.price + "$";
				image.color = Color.green;
			} else {
				GetComponentInChildren<Text> ().text = item.price + "$";
				image.color = Color.red;
			}
		}
	}
}
