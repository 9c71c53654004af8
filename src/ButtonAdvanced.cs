/*
 * Performs the action picked by a ButtonType set on the component whenever its UI Button is
 * clicked. The actions load scenes, signal the LevelController, PerksController and ShopController
 * on the object named Level Controller, write PlayerPrefs settings, or show a rewarded ad. In the
 * Settings scene, Start also shows the stored mouse sensitivity as the input's placeholder, or
 * seeds the default of 1 when none is stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;

public class ButtonAdvanced : MonoBehaviour {

    public ButtonType type;

    // Use this for initialization
    void Start() {
        Button btn = this.GetComponent<Button>();
        // The listener is added in code, so a click does nothing until Start has run.
        btn.onClick.AddListener(OnButtonClick);

        if (SceneManager.GetActiveScene().name == "Settings") {
            if (PlayerPrefs.HasKey("MouseSensitivity")) {
                GameObject placeholder = GameObject.Find("Placeholder S1");
                placeholder.GetComponent<Text>().text = PlayerPrefs.GetFloat("MouseSensitivity").ToString();
            } else {
                PlayerPrefs.SetFloat("MouseSensitivity", 1f);
            }
        }
    }

    /// <summary>
    /// Each ButtonType member has its own case; most look up their target by object name on every
    /// click, so the named objects must exist in the current scene.
    /// </summary>
    private void OnButtonClick() {
        switch (type) {
            case ButtonType.BUTTON_MAIN_MENU:
                SceneManager.LoadScene("MainMenu");
                break;
            case ButtonType.BUTTON_LEVEL_SELECT:
                SceneManager.LoadScene("LevelSelect");
                break;
            case ButtonType.BUTTON_SETTINGS:
                SceneManager.LoadScene("Settings");
                break;
            case ButtonType.BUTTON_INFO:
                SceneManager.LoadScene("Info");
                break;
            case ButtonType.BUTTON_PAUSE:
                // This only raises a flag; the LevelController reads needPause and does the actual
                // pausing.
                GameObject.Find("Level Controller").GetComponent<LevelController>().needPause = true;
                break;
            case ButtonType.BUTTON_RESTART_LEVEL:
                GameObject.Find("Level Controller").GetComponent<LevelController>().RestartLevel();
                break;
            case ButtonType.BUTTON_NEXT_LEVEL:
                GameObject.Find("Level Controller").GetComponent<LevelController>().NextLevel();
                break;
            case ButtonType.BUTTON_SETTINGS_RESET:
                ResetSettings();
                SceneManager.LoadScene("MainMenu");
                break;
            case ButtonType.BUTTON_SETTINGS_SAVE:
                // Empty input keeps the stored value; text that is not a valid number makes
                // float.Parse throw before the scene change.
                if (GameObject.Find("Text S1").GetComponent<Text>().text.Length > 0) {
                    float mouseSensitivity = float.Parse(GameObject.Find("Text S1").GetComponent<Text>().text);
                    PlayerPrefs.SetFloat("MouseSensitivity", mouseSensitivity);
                }
                SceneManager.LoadScene("MainMenu");
                break;
            case ButtonType.BUTTON_ADD_PERK_SLOW_MOTION:
                GameObject.Find("Level Controller").GetComponent<PerksController>().ActivatePerk(PerksController.Perks.SLOW_MOTION);
                break;
            case ButtonType.BUTTON_ADD_PERK_GRAVITY:
                GameObject.Find("Level Controller").GetComponent<PerksController>().ActivatePerk(PerksController.Perks.GRAVITY);
                break;
            case ButtonType.BUTTON_ADD_PERK_SECOND_LIVE:
                GameObject.Find("Level Controller").GetComponent<PerksController>().ActivatePerk(PerksController.Perks.SECOND_LIVE);
                break;
            case ButtonType.BUTTON_RESET:
                // This wipes every stored key, including settings and level lock states, and no
                // scene is reloaded afterwards.
                PlayerPrefs.DeleteAll();
                break;
            case ButtonType.BUTTON_SHOP:
                // The game is paused first if it is running, then the shop toggles: a closed shop
                // opens, an open shop on its main list closes, and an open shop on any other page
                // returns to the main list.
                if (!GameObject.Find("Level Controller").GetComponent<LevelController>().isPaused) {
                    GameObject.Find("Level Controller").GetComponent<LevelController>().needPause = true;
                }
                if (GameObject.Find("Level Controller").GetComponent<ShopController>().isShopOpen) {
                    if (GameObject.Find("Level Controller").GetComponent<ShopController>().currentGuiType.Equals(ShopController.GUI_TYPE.SHOP_MAIN_LIST)) {
                        GameObject.Find("Level Controller").GetComponent<ShopController>().CloseShop();
                    } else {
                        GameObject.Find("Level Controller").GetComponent<ShopController>().OpenGUI(ShopController.GUI_TYPE.SHOP_MAIN_LIST);
                    }
                } else {
                    GameObject.Find("Level Controller").GetComponent<ShopController>().OpenShop();
                }
                break;
            case ButtonType.BUTTON_CHANGE_VIEW:
                PlayerSettings player = GameObject.Find("Player").GetComponent<PlayerSettings>();
                // Switches between the two view types, so any view other than first person goes to
                // first person.
                if (player.currentViewType.Equals(PlayerSettings.ViewType.FIRST_PERSON)) {
                    player.SetGameView(PlayerSettings.ViewType.THIRD_PERSON);
                } else {
                    player.SetGameView(PlayerSettings.ViewType.FIRST_PERSON);
                }
                break;
            case ButtonType.BUTTON_INFINITY:
                SceneManager.LoadScene("Level_Infinity_1");
                break;
            case ButtonType.BUTTON_CHOOSE_GAMEMODE:
                SceneManager.LoadScene("GamemodeSelect");
                break;
            case ButtonType.BUTTON_REWARDED_VIDEO:
                // The ad is shown only when the placement is ready; otherwise the click does
                // nothing and the result handler is not called.
                if (Advertisement.IsReady("rewardedVideo")) {
                    var options = new ShowOptions { resultCallback = HandleShowResult };
                    Advertisement.Show("rewardedVideo", options);
                }
                break;
            case ButtonType.BUTTON_CLOSE_FREE_COINS:
                GameObject.Find("Free Coins").SetActive(false);
                break;
            case ButtonType.BUTTON_VK:
                Application.OpenURL("https://vk.com/examplestudio");
                break;
            case ButtonType.BUTTON_FACEBOOK:
                Application.OpenURL("https://www.facebook.com/groups/examplegroup");
                break;
        }
    }

    /// <summary>
    /// Called by the ads library once the ad ends; only a finished view grants coins and hides the
    /// rewarded-video object, while skipped or failed views change nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                GameObject.Find("Level Controller").GetComponent<UnityRewardedVideo>().AddCoins();
                GameObject.Find("Level Controller").GetComponent<UnityRewardedVideo>().rewardedVid.SetActive(false);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    /// <summary>
    /// Writes the default values for the stored settings; a bloom value of 0 is read as off by
    /// ButtonToggle.
    /// </summary>
    private void ResetSettings() {
        PlayerPrefs.SetFloat("MouseSensitivity", 1f);
        PlayerPrefs.SetFloat("MouseSmooth", 1f);
        PlayerPrefs.SetInt("Bloom_Settings", 0);
    }

    /// <summary>
    /// Unity stores enum fields by their numeric value, so inserting or reordering members changes
    /// the action of buttons already set up in scenes.
    /// </summary>
    public enum ButtonType {
        BUTTON_MAIN_MENU, BUTTON_LEVEL_SELECT, BUTTON_SETTINGS, BUTTON_INFO, BUTTON_PAUSE, BUTTON_RESTART_LEVEL, BUTTON_NEXT_LEVEL,
        BUTTON_SETTINGS_RESET, BUTTON_SETTINGS_SAVE, BUTTON_ADD_PERK_SLOW_MOTION, BUTTON_ADD_PERK_GRAVITY, BUTTON_ADD_PERK_SECOND_LIVE,
        BUTTON_RESET, BUTTON_SHOP, BUTTON_CHANGE_VIEW, BUTTON_INFINITY, BUTTON_CHOOSE_GAMEMODE, BUTTON_REWARDED_VIDEO, BUTTON_CLOSE_FREE_COINS,
        BUTTON_VK, BUTTON_FACEBOOK
    }
}
