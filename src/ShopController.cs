/*
 * Keeps the player's money in PlayerPrefs under MONEY_TAG, shows it in a UI label, and handles
 * buying, equipping and the shop's panels. Start finds the scene objects by name, shows only the
 * main list and hides the shop root. Buy writes the new balance and sets markDirty, and the next
 * Update reads the balance back and relabels once. The money field is refreshed only in Update, so
 * Buy checks prices against the balance cached there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    public int money;
    /// <summary>
    /// Balance written the first time GetMoney finds no saved key.
    /// </summary>
    public const int startMoney = 100;
    public const string MONEY_TAG = "Player_Money";

    public enum GUI_TYPE { SHOP_MAIN_LIST, SHOP_PERKS_LIST, SHOP_TRAILS_LIST, SHOP_MODELS_LIST }
    public GUI_TYPE currentGuiType;
    public bool isShopOpen;
    public GameObject shopObject;
    public GameObject mainList;
    public GameObject perksList;
    public GameObject trailsList;
    public GameObject modelsList;
    public GameObject ambientList;

    public Text textMoney;
    /// <summary>
    /// Set by Start and by a successful Buy; Update clears it after one refresh.
    /// </summary>
    public bool markDirty;

    // Use this for initialization
    void Start()
    {
        textMoney = GameObject.Find("Text Money").GetComponent<Text>();

        money = GetMoney();

        isShopOpen = false;

        // Each panel is found before it is hidden, since GameObject.Find returns only active
        // objects.
        mainList = GameObject.Find("ShopList");
        mainList.SetActive(true);

        perksList = GameObject.Find("ShopPerksList");
        perksList.SetActive(false);

        trailsList = GameObject.Find("ShopTrailsList");
        trailsList.SetActive(false);

        modelsList = GameObject.Find("ShopModelList");
        modelsList.SetActive(false);

        shopObject = GameObject.Find("Shop");
        shopObject.SetActive(false);

        markDirty = true;
    }

    public int GetMoney()
    {
        // First-run seeding: on a fresh install this returns 100 and saves it.
        if (!PlayerPrefs.HasKey(MONEY_TAG))
        {
            PlayerPrefs.SetInt(MONEY_TAG, startMoney);
        }
        return PlayerPrefs.GetInt(MONEY_TAG);
    }

    // Update is called once per frame
    void Update()
    {
        if (markDirty)
        {
            // Reads the saved balance rather than trusting money, so the amount Buy subtracted
            // shows up here.
            money = PlayerPrefs.GetInt(MONEY_TAG);
            SetTextMoney();
            markDirty = false;
        }

    }

    void SetTextMoney()
    {
        // A balance of 100 shows as "STORE 100$".
        textMoney.text = "STORE " + GetMoney() + "$";
    }

    public void Wear(ItemShop item, int i)
    {
        // Only an owned item that is not already worn can be equipped. i picks the slot: 0 for
        // trail, 1 for model, and other values write nothing. For example, itemID "3" with i 0
        // saves "TRAIL_3" under TRAIL_ID.
        if (item.inInventory && !item.isWeared)
        {
            if (i == 0)
            {
                PlayerPrefs.SetString("TRAIL_ID", "TRAIL_" + item.itemID);
            } 
            else if(i == 1)
            {
                PlayerPrefs.SetString("MODEL_ID", "MODEL_" + item.itemID);
            }
        }
    }

    public void Buy(ItemShop shop)
    {
        string id = string.Empty;
        int price = 0;

        if (shop != null)
        {
            id = shop.itemID;
            price = shop.price;
        }

        // A null shop leaves id empty and price 0, so it returns here, and so does any item priced
        // 0.
        if (id == string.Empty || price == 0)
        {
            return;
        }

        // With money 100 and price 30, 70 is saved, the item is added and the label is marked for
        // refresh. If the money is short, nothing changes.
        if (money >= price)
        {
            PlayerPrefs.SetInt(MONEY_TAG, (money - price));
            AddToInventory(shop);
        }
        else
        {
            return;
        }
        markDirty = true;
    }

    void AddToInventory(ItemShop item)
    {
        // Perks are counters: GetInt gives 0 for a missing key, so the first purchase stores 1,
        // and the PerksController on "Level Controller" then updates its on-screen count.
        if (item.itemID == PerksController.SLOW_MOTION_PERK)
        {
            PlayerPrefs.SetInt(PerksController.SLOW_MOTION_PERK, (PlayerPrefs.GetInt(PerksController.SLOW_MOTION_PERK) + 1));

            GameObject.Find("Level Controller").GetComponent<PerksController>().UpdateScreenCount();
        }
        else if (item.itemID == PerksController.GRAVITY_PERK)
        {
            PlayerPrefs.SetInt(PerksController.GRAVITY_PERK, (PlayerPrefs.GetInt(PerksController.GRAVITY_PERK) + 1));

            GameObject.Find("Level Controller").GetComponent<PerksController>().UpdateScreenCount();
        }
        else if (item.itemID == PerksController.SECOND_LIVE_PERK)
        {
            PlayerPrefs.SetInt(PerksController.SECOND_LIVE_PERK, (PlayerPrefs.GetInt(PerksController.SECOND_LIVE_PERK) + 1));

            GameObject.Find("Level Controller").GetComponent<PerksController>().UpdateScreenCount();
        }
        else
        {
            // Other items are an owned flag, so buying one again leaves it at 1.
            PlayerPrefs.SetInt(item.itemID, 1);
        }
    }

    public void OpenShop()
    {
        isShopOpen = true;
        // Panel selection is kept while the shop is hidden.
        shopObject.SetActive(isShopOpen);
    }

    public void CloseShop()
    {
        isShopOpen = false;
        shopObject.SetActive(isShopOpen);
    }

    public void OpenGUI(GUI_TYPE type)
    {
        // Each case turns on exactly one of the four panels and records it. Any other value
        // changes nothing.
        switch (type)
        {
            case GUI_TYPE.SHOP_MAIN_LIST:
                mainList.SetActive(true);
                perksList.SetActive(false);
                trailsList.SetActive(false);
                modelsList.SetActive(false);
                currentGuiType = type;
                break;
            case GUI_TYPE.SHOP_PERKS_LIST:
                mainList.SetActive(false);
                perksList.SetActive(true);
                trailsList.SetActive(false);
                modelsList.SetActive(false);
                currentGuiType = type;
                break;
            case GUI_TYPE.SHOP_TRAILS_LIST:
                mainList.SetActive(false);
                perksList.SetActive(false);
                trailsList.SetActive(true);
                modelsList.SetActive(false);
                currentGuiType = type;
                break;
            case GUI_TYPE.SHOP_MODELS_LIST:
                mainList.SetActive(false);
                perksList.SetActive(false);
                trailsList.SetActive(false);
                modelsList.SetActive(true);
                currentGuiType = type;
                break;
            default:
                break;
        }
    }
}
