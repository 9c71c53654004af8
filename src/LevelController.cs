using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a level scene named "<type>_<id>": starts and stops its Countdown, records a win or a fall,
/// reloads it or loads the next one, and turns pause requests into a paused game.
/// </summary>
public class LevelController : MonoBehaviour {

    public PerksController perks;
    public Countdown countdown;
    public CursorController cursorController;

    public bool levelIsDone;
    public bool isDead;

    // Set by the pause and shop buttons; Update turns each request into one toggle of isPaused.
    public bool needPause;
    public bool isPaused;

    void Start() {
        perks = GetComponent<PerksController>();
        countdown = GetComponent<Countdown>();
        cursorController = GetComponent<CursorController>();
    }

    void Update() {
        if (needPause) {
            isPaused = !isPaused;
            // A paused game frees the cursor, and going on locks it again.
            cursorController.needChangeLockCursorState = true;
            needPause = false;
        }

        if (isPaused) {
            Time.timeScale = 0f;
        } else if (perks != null && perks.isPerkSlowMotionActivated) {
            Time.timeScale = 0.5f;
        } else {
            Time.timeScale = 1f;
        }
    }

    public void StartLevel() {
        countdown.StartTimer();
    }

    /// <summary>
    /// A win unlocks the next level under the key LevelButton reads: finishing "Level_1" stores 0
    /// under "Level_2_locked".
    /// </summary>
    public void StopLevel(bool win) {
        countdown.StopTimer();
        if (win) {
            levelIsDone = true;
            PlayerPrefs.SetInt(GetLevelType() + "_" + (GetLevelID() + 1) + "_locked", 0);
        } else {
            isDead = true;
        }
    }

    public void RestartLevel() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void NextLevel() {
        SceneManager.LoadScene(GetLevelType() + "_" + (GetLevelID() + 1));
    }

    string GetLevelType() {
        string scene = SceneManager.GetActiveScene().name;
        return scene.Substring(0, scene.LastIndexOf('_'));
    }

    int GetLevelID() {
        string scene = SceneManager.GetActiveScene().name;
        return int.Parse(scene.Substring(scene.LastIndexOf('_') + 1));
    }
}
