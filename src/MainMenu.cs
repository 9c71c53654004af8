/*
 * Switches between the main menu panel and the step-one panel, and stores the language and a
 * first-start flag in PlayerPrefs. Every start shows the main menu. On a first start, English is
 * also saved as the language.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject _MainMenu;
    public GameObject _Step1;
    public bool isFirstStart;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey("FirstInitializationDone"))
        {
            int FirstInitializationDone = PlayerPrefs.GetInt("FirstInitializationDone");

            // Any stored value other than 1 is treated as a first start.
            if (FirstInitializationDone == 1)
            {
                LoadMenu();
            }
            else
            {
                isFirstStart = true;
            }
        }
        else
        {
            isFirstStart = true;
        }

        if (isFirstStart)
        {
            LoadMenu();
            SetLang("en");
        }
    }

    /// <summary>
    /// Only "ru" and "en" are accepted. Both save the language and mark first initialization as
    /// done, and any other value writes nothing.
    /// </summary>
    public void SetLang(string value)
    {
        if (value == "ru")
        {
            PlayerPrefs.SetString("Lang", "ru");
            PlayerPrefs.SetInt("FirstInitializationDone", 1);
        }

        if (value == "en")
        {
            PlayerPrefs.SetString("Lang", "en");
            PlayerPrefs.SetInt("FirstInitializationDone", 1);
        }
    }

    public void SetSens(float s) {
    }

    public void LoadStep1()
    {
        _MainMenu.SetActive(false);
        _Step1.SetActive(true);
    }

    public void LoadMenu()
    {
        _MainMenu.SetActive(true);
        _Step1.SetActive(false);
    }
}
