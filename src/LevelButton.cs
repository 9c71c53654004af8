/*
 * Turns a level-select button into a link to one level, reading its type and number from the
 * object name and its lock state from PlayerPrefs. For example, an object named "Level 3" reads
 * the key Level_3_locked and, once unlocked, loads the scene Level_3. Update redraws the sprite,
 * label and interactable state from locked on every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour {

    public string levelName;
    public string levelType;
    public int levelID;

    public bool locked;

    public Image image;
    public Text text;
    public Button button;

    public Sprite spriteLocked;
    public Sprite spriteUnlocked;

    // Use this for initialization
    void Start() {
        levelName = gameObject.name;

        // The name must contain a space followed by a whole number, or the index or parse here
        // throws.
        string[] name = levelName.Split(' ');
        levelType = name[0];
        levelID = int.Parse(name[1]);

        button = this.GetComponent<Button>();
        // GetComponentInChildren also searches this object itself, so an Image on the button
        // object is found before any child's.
        image = this.GetComponentInChildren<Image>();
        text = this.GetComponentInChildren<Text>();

        LoadData();

        Button btn = this.GetComponent<Button>();
        btn.onClick.AddListener(OnButtonClick);
    }

    void OnButtonClick() {
        if (locked) {
            return;
        }
        SceneManager.LoadScene(levelType + "_" + levelID);
    }

    // Update is called once per frame
    void Update() {
        // Because this runs every frame, any later change to locked shows on the next frame.
        if (locked) {
            button.interactable = false;
            image.sprite = spriteLocked;
            text.text = "Locked";
        } else {
            button.interactable = true;
            image.sprite = spriteUnlocked;
            text.text = "Unlocked";
        }
    }

    void LoadData() {
        // Level 1 is always open, whatever is stored.
        if (levelID == 1) {
            locked = false;
            return;
        }

        // A stored 1 locks the level, any other stored value unlocks it, and a missing key counts
        // as locked.
        if (PlayerPrefs.HasKey(levelType + "_" + levelID + "_locked")) {
            if (PlayerPrefs.GetInt(levelType + "_" + levelID + "_locked") == 1) {
                locked = true;
            } else {
                locked = false;
            }
        } else {
            locked = true;
        }
    }
}
