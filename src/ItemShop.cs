/*
 * Shared state for shop item buttons; localUpdater counts frames so the subclasses refresh only
 * every 20th frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShop : MonoBehaviour {
    protected int localUpdater;

    public string itemID;
	public int price;

	public bool inInventory;
	public bool isWeared;

	public Button button;
	public ShopController shop;
	public ShopItemState state;
}
