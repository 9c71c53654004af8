/*
 * Fills this Text with the Russian or English string once, in Start, according to the stored Lang
 * preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTranslation : MonoBehaviour
{
    public string lang_ru;
    public string lang_en;

    // Use this for initialization
    void Start()
    {
        Build();
    }

    void Awake()
    {

    }

    void Build()
    {
        // Only "ru" selects Russian; "en", an unset key and any other value all give English. A
        // later language change takes effect only when Start runs again.
        if (PlayerPrefs.GetString("Lang").Equals("ru"))
        {
            GetComponent<Text>().text = lang_ru;
        }
        else if (PlayerPrefs.GetString("Lang").Equals("en"))
        {
            GetComponent<Text>().text = lang_en;
        }
        else
        {
            GetComponent<Text>().text = lang_en;
        }
    }
}
