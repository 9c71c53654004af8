/*
 * Runs the whole game through the same entry points the host uses, and checks the result. Each
 * test gets a fresh instance whose constructor clears the engine's static state and saved values
 * and then starts the program. The test then feeds text commands through Program.Run: clicks,
 * typed text, held input and frame counts. The helpers capture console output while those commands
 * run, load a scene and give it two frames, and look objects up by name among active objects only.
 * The assertions read the active scene, component fields, UI text and PlayerPrefs. All of this
 * depends on the shared static state, so it relies on the reset order in the constructor and on
 * tests never running in parallel.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: the scenes that example/ builds, typed commands, frames, and
/// what the objects and saved values hold afterwards.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so this runs before every test. Saved values must be
    /// cleared before Program.Start, because values such as Lang are present right after it (see
    /// Start) and clearing afterwards would erase them.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Loading.spawned = false;
        Program.Start();
    }

    /// <summary>
    /// Console.Out is swapped for the same writer that Program.Run gets, and it is restored in
    /// finally even when a command throws. Lines printed with Console.WriteLine, such as the stub's
    /// OpenURL message, therefore end up in the returned string too.
    /// </summary>
    static string Run(params string[] lines)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try {
            foreach (string line in lines) {
                Program.Run(line, output);
            }
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Two frames follow the load, the same settle time the tests give after any click that changes
    /// scene.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run("frames 2");
    }

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws if no active object has that name, because Find returns null for inactive or missing
    /// objects.
    /// </summary>
    static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>
    /// Takes the first Text on the object or its active children, depth first, so a button's label
    /// is read by the button's name.
    /// </summary>
    static string Text(string name) => Find(name).transform.GetComponentInChildren<Text>().text;

    static string Scene => SceneManager.GetActiveScene().name;

    static Vector3 PlayerAt => Find("Player").transform.position;

    [Fact]
    public void Start()
    {
        // Right after Program.Start the main menu is showing and no step-named object is active.
        // The first-run defaults are already saved.
        Assert.Equal("MainMenu", Scene);
        Assert.NotNull(Find("Loading"));
        Assert.NotNull(Find("Play"));
        Assert.Null(Find("_Step1"));
        Assert.Equal("en", PlayerPrefs.GetString("Lang"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstInitializationDone"));
    }

    [Fact]
    public void Language()
    {
        // The language list replaces the menu, so Play disappears. Choosing Russian saves "ru",
        // brings Play back, and the info screen then shows the Russian text.
        Run("click Language");
        Assert.Null(Find("Play"));
        Run("click Русский");
        Assert.Equal("ru", PlayerPrefs.GetString("Lang"));
        Assert.NotNull(Find("Play"));
        Run("click Info", "frames 2");
        Assert.Equal("Прыгай и не падай.", Text("Info Text"));
    }

    [Fact]
    public void MenuNavigation()
    {
        // Read two at a time by the loop: a button to click and the scene expected after it. For
        // example, steps[0] clicks Play and steps[1] expects GamemodeSelect.
        string[] steps = {
            "Play", "GamemodeSelect", "Level Select", "LevelSelect", "Main Menu", "MainMenu", "Settings", "Settings",
            "Main Menu", "MainMenu", "Info", "Info", "Main Menu", "MainMenu", "Play", "GamemodeSelect", "Main Menu", "MainMenu"
        };
        for (int i = 0; i < steps.Length; i += 2) {
            Run("click " + steps[i], "frames 2");
            Assert.Equal(steps[i + 1], Scene);
        }
        // The social buttons only print their URL through OpenURL, so the check reads it from the
        // captured output. Endless Mode then loads the first endless level.
        string output = Run("click VK", "click Facebook", "click Play", "frames 2", "click Endless Mode", "frames 2");
        Assert.Contains("open URL https://vk.com/", output);
        Assert.Contains("open URL https://www.facebook.com/", output);
        Assert.Equal("Level_Infinity_1", Scene);

        // A paused level goes back to the main menu, which lets time run again.
        Load("Level_1");
        Run("click Pause", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Run("click Main Menu", "frames 2");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Settings()
    {
        // The sensitivity field's placeholder shows the saved value: 1 before any save, and 2.5
        // after typing 2.5 into Text S1 and saving.
        Run("click Settings", "frames 2");
        Assert.Equal("1", Text("Placeholder S1"));
        Run("type Text S1 = 2.5", "click Save", "frames 2", "click Settings", "frames 2");
        Assert.Equal("2.5", Text("Placeholder S1"));
        // A second save after reopening the screen must keep 2.5. The Bloom click is stored at
        // once as Bloom_Settings 1, and the toggle shows it when the screen is opened again.
        Run("click Save", "frames 2", "click Settings", "frames 2", "click Bloom", "frames 1");
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("MouseSensitivity"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bloom_Settings"));
        Run("click Main Menu", "frames 2", "click Settings", "frames 2");
        Assert.True(Get<Toggle>("Bloom").isOn);

        // MouseSmooth is written straight to the saved values, so the camera look in Level_1 has
        // to read both saved values at load: sensitivity x 2.5 and smoothing y 4.
        PlayerPrefs.SetFloat("MouseSmooth", 4f);
        Load("Level_1");
        Assert.Equal(new Vector2(2.5f, 4f), new Vector2(Get<SimpleSmoothMouseLook>("Camera Look").sensitivity.x, Get<SimpleSmoothMouseLook>("Camera Look").smoothing.y));

        Load("Settings");
        // Reset writes the defaults back (sensitivity 1, smoothing 1, Bloom 0) and returns to the
        // main menu.
        Run("click Reset", "frames 2");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1f, PlayerPrefs.GetFloat("MouseSensitivity"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MouseSmooth"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bloom_Settings"));
    }

    [Fact]
    public void ResetProgress()
    {
        // Money, a perk count, a level unlock and a bought item are seeded. Reset Progress must
        // remove each of these keys and Lang, not overwrite them with defaults.
        PlayerPrefs.SetInt(ShopController.MONEY_TAG, 500);
        PlayerPrefs.SetInt(PerksController.GRAVITY_PERK, 3);
        PlayerPrefs.SetInt("Level_2_locked", 0);
        PlayerPrefs.SetInt("ITEM_RED", 1);
        Run("click Reset Progress");
        foreach (string key in new[] { ShopController.MONEY_TAG, PerksController.GRAVITY_PERK, "Level_2_locked", "ITEM_RED", "Lang" }) {
            Assert.False(PlayerPrefs.HasKey(key), key);
        }
    }

    [Fact]
    public void LevelSelect()
    {
        // Next once and Previous twice must leave the single group at 1/1, so stepping past either
        // end stays put. A click on a locked level is refused, and the output reports that it
        // takes no click.
        Run("click Play", "frames 2", "click Level Select", "frames 2", "click Next Group", "click Previous Group", "click Previous Group");
        Assert.Equal("beginer group (1/1)", Text("Text Group"));
        Assert.Equal("Unlocked", Text("Level 1"));
        Assert.Equal("Locked", Text("Level 2"));
        Assert.Contains("takes no click", Run("click Level 2"));

        // Only the saved flag changes, so the screen has to be reloaded before Level 2 shows as
        // unlocked.
        PlayerPrefs.SetInt("Level_2_locked", 0);
        Load("LevelSelect");
        Assert.Equal("Unlocked", Text("Level 2"));
        Run("click Level 2", "frames 2");
        Assert.Equal("Level_2", Scene);
    }

    [Fact]
    public void TimedLevel()
    {
        Load("Level_1");
        Run("frames 150");
        // The timer reads minutes:seconds:milliseconds (see
        // TimerShowsWholeSecondsAndMilliseconds), so "0:00:" means less than a second has been
        // counted.
        Assert.StartsWith("0:00:", Text("Text Timer"));
        Run("frames 2");
        Assert.Equal("0:00:616", Text("Text Timer"));
        // Seven hundred frames reach the finish. Sixty more must leave the time frozen, and
        // finishing writes Level_2_locked as 0, which unlocks the next level.
        Run("frames 700");
        string finished = Text("Text Timer");
        Run("frames 60");
        Assert.True(Get<LevelController>("Level Controller").levelIsDone);
        Assert.Equal(finished, Text("Text Timer"));
        Assert.StartsWith("0:0", finished);
        Assert.True(PlayerPrefs.HasKey("Level_2_locked"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level_2_locked"));

        Run("click Next Level", "frames 2");
        Assert.Equal("Level_2", Scene);
        // Restarting reloads the same scene, and the timer text starts out empty again.
        Run("frames 150", "click Restart Level", "frames 2");
        Assert.Equal("Level_2", Scene);
        Assert.Equal("", Text("Text Timer"));
    }

    [Fact]
    public void Falling()
    {
        Load("Level_1");
        // Three hundred frames with Horizontal held at 1 end the run, and neither perk button can
        // be found afterwards.
        Run("input Horizontal = 1", "frames 300");
        Assert.True(Get<LevelController>("Level Controller").isDead);
        Assert.Null(Find("ButtonSlowMotion"));
        Assert.Null(Find("ButtonSecondLive"));

        // With an armed second life the first fall throws the player up; the second ends the run.
        Load("Level_1");
        LevelController level = Get<LevelController>("Level Controller");
        Run("click ButtonSecondLive", "input Horizontal = 1");
        // The loop ends when the second life is spent or once the player has dropped below -30.
        // lowest keeps the deepest y seen.
        float lowest = 0f;
        while (!level.perks.secondLiveWasUsed && lowest > -30f) {
            Run("frames 1");
            lowest = Math.Min(lowest, PlayerAt.y);
        }
        Run("frames 30");
        Assert.False(level.isDead);
        // Thirty frames later the player must be alive and more than 5 above the lowest point; for
        // example, lowest -12 needs y above -7.
        Assert.True(PlayerAt.y > lowest + 5f);
        Run("frames 300");
        Assert.True(level.isDead);
    }

    [Fact]
    public void RunningAndJumping()
    {
        Load("Level_1");
        FPSWalkerEnhanced walker = Get<FPSWalkerEnhanced>("Player");
        float highest = 0f, momentum = 0f;
        // Six hundred single frames with no input set in this test. The run must still carry the
        // player forward past z 40, above y 10, and play 10 to 20 step sounds.
        for (int i = 0; i < 600; i++) {
            Run("frames 1");
            highest = Math.Max(highest, PlayerAt.y);
            momentum = Math.Max(momentum, walker.bhop_factor);
        }
        // Momentum stops rising at the cap; a jump adds its step on top of the capped value.
        Assert.InRange(momentum, 1.25f, 1.25f + 0.125f);
        Assert.True(highest > 10f, "the jump panel throws the player high");
        Assert.True(PlayerAt.z > 40f);
        Assert.InRange(Get<AudioSource>("Step Audio Source").played, 10, 20);
        Assert.Null(Find("Panel"));

        // The first Auto Run click stops forward motion, so z must stay equal to two decimals
        // while Horizontal moves the player sideways past x 1. A second click resumes forward
        // running.
        Run("click Auto Run", "frames 60");
        float stopped = PlayerAt.z;
        Run("input Horizontal = 1", "frames 30", "input Horizontal = 0");
        Assert.Equal(stopped, PlayerAt.z, 2);
        Assert.True(PlayerAt.x > 1f);
        Run("click Auto Run", "frames 60");
        Assert.True(PlayerAt.z > stopped + 1f);
    }

    [Fact]
    public void EndlessMode()
    {
        Load("Level_Infinity_1");
        // After these frames exactly BLOCK_0 to BLOCK_13 exist. The first block's first barrier is
        // inactive, and its material colour equals the colour RandomSkyBox holds.
        Run("frames 14");
        Assert.NotNull(Find("BLOCK_13"));
        Assert.Null(Find("BLOCK_14"));
        GameObject first = Find("BLOCK_0");
        Assert.False(first.GetComponent<BlockData>().barriers[0].activeSelf);
        Assert.Equal(Get<RandomSkyBox>("Misc").color, first.GetComponent<Renderer>().material.color);

        // After 1000 more frames the player is alive and the timer shows a plain score from 100 to
        // 1000 rather than a clock. BLOCK_0 has been removed, and BLOCK_20 is narrower than 1 on
        // x.
        Run("frames 1000");
        LevelController level = Get<LevelController>("Level Controller");
        Assert.False(level.isDead);
        Assert.InRange(int.Parse(Text("Text Timer")), 100, 1000);
        Assert.Null(Find("BLOCK_0"));
        Assert.True(Find("BLOCK_20").transform.localScale.x < 1f);

        Run("click ButtonSecondLive", "input Horizontal = 1", "frames 100");
        Assert.True(level.perks.secondLiveWasUsed);
        Assert.False(level.isDead);
        Run("frames 300");
        Assert.True(level.isDead);
    }

    [Fact]
    public void Perks()
    {
        Load("Level_1");
        Assert.Equal("10X", Text("TextSlowMotion"));
        // Each perk is used once: time runs at half speed, gravity drops to 10, and the counts
        // fall from 10 to 9, as the gravity label and the saved slow-motion count show. The
        // gravity button then stays disabled for the rest of the level.
        Run("click ButtonSlowMotion", "click ButtonGravity", "click ButtonSecondLive", "frames 2");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(10f, Get<FPSWalkerEnhanced>("Player").gravity);
        Assert.True(Get<PerksController>("Level Controller").isPerkSecondLiveActivated);
        Assert.Equal("9X", Text("TextGravity"));
        Assert.Equal(9, PlayerPrefs.GetInt(PerksController.SLOW_MOTION_PERK));
        Assert.False(Get<Button>("ButtonGravity").interactable);

        // In endless mode a used perk cools down and comes back.
        Load("Level_Infinity_1");
        // In endless mode, 1001 frames after use the gravity button is about half refilled (0.45
        // to 0.55). After 1100 more it is usable again, fully filled, and gravity is back at 20.
        Run("click Auto Run", "click ButtonGravity", "frames 1001");
        Assert.InRange(Get<Image>("ButtonGravity").fillAmount, 0.45f, 0.55f);
        Run("frames 1100");
        Assert.True(Get<Button>("ButtonGravity").interactable);
        Assert.Equal(1f, Get<Image>("ButtonGravity").fillAmount);
        Assert.Equal(20f, Get<FPSWalkerEnhanced>("Player").gravity);
    }

    /// <summary>
    /// The label text and the colour of the state image, joined by a space. Both sides use the same
    /// Color.ToString, so strings built from Color.green and the like compare exactly.
    /// </summary>
    static string State(string item) => Text(item) + " " + Find(item).transform.GetComponentInChildren<ShopItemState>().GetComponent<Image>().color;

    [Fact]
    public void Shop()
    {
        // Opening the shop stops time. The Perks tab lists Gravity_Perk at 20$ in green when the
        // player holds 100.
        Load("Level_1");
        Run("click Shop Button", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Run("click Perks", "frames 21");
        Assert.Null(Find("ShopList"));
        Assert.Equal("20$ " + Color.green, State("Gravity_Perk"));
        // Buying takes 20 from 100, leaving 80, and raises the gravity count from 10 to 11.
        Run("click Gravity_Perk", "frames 1");
        Assert.Equal("STORE 80$", Text("Text Money"));
        Assert.Equal("11X", Text("TextGravity"));

        // ITEM_RED costs 50, taking 80 down to 30. After that the worn item is grey "Weared", an
        // owned item is blue "Wear", and ITEM_BLUE at 50$ is red because 30 is too little. Wearing
        // ITEM_RED moves the grey state to it.
        Run("click Shop Button", "click Trails", "frames 41", "click ITEM_DEFAULT", "click ITEM_RED", "frames 20");
        Assert.Equal("Weared " + Color.grey, State("ITEM_DEFAULT"));
        Assert.Equal("Wear " + Color.blue, State("ITEM_RED"));
        Assert.Equal("50$ " + Color.red, State("ITEM_BLUE"));
        Assert.Equal("STORE 30$", Text("Text Money"));
        Run("click ITEM_RED", "frames 20");
        Assert.Equal("Weared " + Color.grey, State("ITEM_RED"));

        Run("click Shop Button", "click Models", "frames 40");
        Assert.Equal("Wear " + Color.blue, State("DEFAULT"));
        Assert.Equal("150$ " + Color.red, State("NINJA"));
        // A second Shop Button click closes the shop.
        Run("click Shop Button", "click Shop Button");
        Assert.Null(Find("Shop"));
    }

    [Fact]
    public void PlayerLook()
    {
        // The saved trail and model ids decide the trail material and which model object is active
        // when the level loads. Loading the level also locks the cursor.
        PlayerPrefs.SetString("TRAIL_ID", "TRAIL_ITEM_ACID");
        PlayerPrefs.SetString("MODEL_ID", "MODEL_NINJA");
        Load("Level_1");
        Assert.Equal("trailAcid", Get<TrailRenderer>("Player").material.name);
        Assert.NotNull(Find("Ninja Model"));
        Assert.Null(Find("Default Model"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Over 120 frames the third-person camera moves back by more than half a unit on local z,
        // and the left hand turns away from 0 on x.
        float near = Find("Main Camera TPS").transform.localPosition.z;
        Run("frames 120");
        Assert.True(Find("Main Camera TPS").transform.localPosition.z < near - 0.5f);
        Assert.NotEqual(0f, Find("Hand Left").transform.localRotation.eulerAngles.x);

        // One frame's turn is measured with Mouse X held at 1. At the half time scale of slow
        // motion, the turn per frame must double, to one decimal.
        Run("input Mouse X = 1", "frames 30");
        float turn = Turn();
        Run("click ButtonSlowMotion", "frames 30");
        Assert.Equal(2f * turn, Turn(), 1);

        // Change View takes effect on restart: the first-person camera is there, and neither the
        // third-person camera nor the player model is.
        Run("click Change View", "click Restart Level", "frames 2");
        Assert.NotNull(Find("Main Camera FPS"));
        Assert.Null(Find("Main Camera TPS"));
        Assert.Null(Find("Player Model"));

        Load("MainMenu");
        // The menu camera's heading must change within 30 frames.
        float heading = Find("Menu Camera").transform.rotation.eulerAngles.y;
        Run("frames 30");
        Assert.NotEqual(heading, Find("Menu Camera").transform.rotation.eulerAngles.y);
    }

    static float Turn()
    {
        float before = Find("Player").transform.rotation.eulerAngles.y;
        Run("frames 1");
        // Adding 360 before the modulo keeps the result in 0..360 across the wrap. For example,
        // 355 to 3 gives (3 - 355 + 360) % 360 = 8.
        return (Find("Player").transform.rotation.eulerAngles.y - before + 360f) % 360f;
    }

    [Fact]
    public void Pause()
    {
        Load("Level_1");
        // Pause stops time and frees the cursor. The timer text and the player position must then
        // stay exactly the same for 60 frames, and unpausing brings back time, the cursor lock and
        // a moving timer.
        Run("frames 200", "click Pause", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        string paused = Text("Text Timer");
        Vector3 at = PlayerAt;
        Run("frames 60");
        Assert.Equal(paused, Text("Text Timer"));
        Assert.Equal(at, PlayerAt);
        Run("click Pause", "frames 10");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.NotEqual(paused, Text("Text Timer"));
    }

    [Fact]
    public void FreeCoins()
    {
        Load("Level_1");
        Assert.Equal("STORE 100$", Text("Text Money"));
        // The video prints an ad line for rewardedVideo, adds 50 to the 100 starting money and
        // removes the offer. On the next load, closing the offer removes it without paying, and
        // the saved 150 stays.
        Assert.Contains("ad rewardedVideo", Run("click Watch Video", "frames 1"));
        Assert.Equal("STORE 150$", Text("Text Money"));
        Assert.Null(Find("Free Coins"));

        Load("Level_1");
        Run("click Close Free Coins");
        Assert.Null(Find("Free Coins"));
        Assert.Equal(150, PlayerPrefs.GetInt(ShopController.MONEY_TAG));
    }

    [Fact]
    public void DifficultyRisesInSteps()
    {
        Load("Level_Infinity_1");
        LevelBuilder builder = Get<LevelBuilder>("Level Constructor");
        // Scores are listed in pairs on either side of each step edge. For example, 50 gives 0.2
        // and 51 gives 0.3, while 200 gives 0.3 and 201 gives 0.4. Assert.Equal compares the
        // floats exactly, so the returned values must match these literals.
        int[] scores = { 0, 1, 50, 51, 200, 201, 500, 501, 1000, 1001, 1750, 1751, 2500, 2501 };
        float[] expected = { 0f, 0.2f, 0.2f, 0.3f, 0.3f, 0.4f, 0.4f, 0.5f, 0.5f, 0.6f, 0.6f, 0.7f, 0.7f, 0.8f };
        for (int i = 0; i < scores.Length; i++) {
            builder.SCORE = scores[i];
            Assert.Equal(expected[i], builder.GetDifficultByScore());
        }
    }

    [Fact]
    public void TimerShowsWholeSecondsAndMilliseconds()
    {
        Load("Level_1");
        Countdown countdown = Get<Countdown>("Level Controller");
        // 75.25 s is 1 minute, 15 seconds and 250 ms. 0.9996 s gives 999, not 1000, so
        // milliseconds are cut down rather than rounded up into a whole second.
        Assert.Equal("1:15:250", countdown.GetTimeFromTime(75.25f));
        Assert.Equal("0:00:750", countdown.GetTimeFromTime(0.75f));
        Assert.Equal("2:59:500", countdown.GetTimeFromTime(179.5f));
        Assert.Equal("0:00:999", countdown.GetTimeFromTime(0.9996f));
    }

    [Fact]
    public void BuyingNeedsMoneyAndAPrice()
    {
        Load("Level_1");
        Run("click Shop Button", "frames 1", "click Models", "frames 1");
        ShopController shop = Get<ShopController>("Level Controller");
        // NINJA costs 150 against 100 of money, DEFAULT carries no price, and null must be ignored
        // without throwing. None of the three may change money or write an ownership key.
        shop.Buy(Get<ItemModel>("NINJA"));
        shop.Buy(Get<ItemModel>("DEFAULT"));
        shop.Buy(null);
        Run("frames 1");
        Assert.Equal(100, PlayerPrefs.GetInt(ShopController.MONEY_TAG));
        Assert.False(PlayerPrefs.HasKey("NINJA"));
        Assert.False(PlayerPrefs.HasKey("DEFAULT"));
    }

    [Fact]
    public void PerkNeedsUsesAndIsSpentOnce()
    {
        // With zero slow-motion uses, the button starts disabled and activating does nothing.
        // Second life is spent only once however often it is activated, leaving 9.
        PlayerPrefs.SetInt(PerksController.SLOW_MOTION_PERK, 0);
        Load("Level_1");
        PerksController perks = Get<PerksController>("Level Controller");
        Assert.False(Get<Button>("ButtonSlowMotion").interactable);
        perks.ActivatePerk(PerksController.Perks.SLOW_MOTION);
        perks.ActivatePerk(PerksController.Perks.SECOND_LIVE);
        perks.ActivatePerk(PerksController.Perks.SECOND_LIVE);
        Assert.False(perks.isPerkSlowMotionActivated);
        Assert.Equal(0, PlayerPrefs.GetInt(PerksController.SLOW_MOTION_PERK));
        Assert.Equal(9, PlayerPrefs.GetInt(PerksController.SECOND_LIVE_PERK));
    }

    [Fact]
    public void UnknownTrailShowsNoTrail()
    {
        // A trail id with no matching trail falls back to the trailNone material.
        PlayerPrefs.SetString("TRAIL_ID", "TRAIL_ITEM_GOLD");
        Load("Level_1");
        Assert.Equal("trailNone", Get<TrailRenderer>("Player").material.name);
    }
}
