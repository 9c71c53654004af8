/*
 * Manages three consumable in-level perks. Stock counts live in PlayerPrefs under the three key
 * constants, ActivatePerk spends one unit and flags the perk, and Update turns that flag into
 * button and cooldown state each frame. Restart reads isPerkSecondLiveActivated and sets
 * secondLiveWasUsed and WAS_USED, which gate the second-life save and its cooldown. Nothing
 * advances while the level is paused, and the perk buttons are hidden once when the player dies or
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerksController : MonoBehaviour
{
    public bool isInfinityMode;
    /// <summary>
    /// Stays true until the level ends. It makes the button-hiding block run only once, because
    /// GameObject.Find cannot locate the buttons after they are deactivated.
    /// </summary>
    private bool usable;
    public LevelController levelController;

    /// <summary>
    /// Argument type for ActivatePerk; each value maps to one PlayerPrefs stock key below.
    /// </summary>
    public enum Perks
    {
        SLOW_MOTION,
        GRAVITY,
        SECOND_LIVE
    }

    /// <summary>
    /// PlayerPrefs key for the slow-motion stock; labels show the stock with an X suffix, for
    /// example 3 as "3X".
    /// </summary>
    public const string SLOW_MOTION_PERK = "Slow_Motion_Perk";
    public Image imagePerkSlowMotion;
    public Button buttonPerkSlowMotion;
    public Text textPerkSlowMotion;
    public bool isPerkSlowMotionActivated;
    public bool isPerkSlowMotionCooldown;
    public int perkSlowMotionCount;
    /// <summary>
    /// Cooldown progress from 0 to 1, mirrored into the button image's fillAmount.
    /// </summary>
    public float perkSlowMotionCooldownTicks;

    public const string GRAVITY_PERK = "Gravity_Perk";
    public Image imagePerkGravity;
    public Button buttonPerkGravity;
    public Text textPerkGravity;
    public bool isPerkGravityActivated;
    public bool isPerkGravityCooldown;
    public int perkGravityCount;
    public float perkGravityCooldownTicks;

    public const string SECOND_LIVE_PERK = "Second_Live_Perk";
    public Image imagePerkSecondLive;
    public Button buttonPerkSecondLive;
    public Text textPerkSecondLive;
    public bool isPerkSecondLiveActivated;
    public bool isPerkSecondLiveCooldown;
    /// <summary>
    /// Set by Restart when the second life saves the player and reset only in Start, so Restart
    /// grants that save at most once per instance of this controller.
    /// </summary>
    public bool secondLiveWasUsed;
    public int perkSecondLiveCount;
    public float perkSecondLiveCooldownTicks;
    /// <summary>
    /// Set together with secondLiveWasUsed by Restart. The second-life cooldown advances only while
    /// it is true, and it is cleared when that cooldown completes.
    /// </summary>
    public bool WAS_USED;

    // Use this for initialization
    void Start()
    {
        usable = true;

        levelController = GameObject.Find("Level Controller").GetComponent<LevelController>();

        // Counts must be loaded, and seeded if absent, before the checks below that disable
        // buttons whose stock is empty.
        BuildPerks();

        imagePerkSlowMotion = GameObject.Find("ButtonSlowMotion").GetComponent<Image>();
        buttonPerkSlowMotion = GameObject.Find("ButtonSlowMotion").GetComponent<Button>();
        textPerkSlowMotion = GameObject.Find("TextSlowMotion").GetComponent<Text>();
        textPerkSlowMotion.text = PlayerPrefs.GetInt(SLOW_MOTION_PERK) + "X";
        isPerkSlowMotionActivated = false;
        isPerkSlowMotionCooldown = false;
        perkSlowMotionCooldownTicks = 0f;
        if (perkSlowMotionCount == 0)
        {
            buttonPerkSlowMotion.interactable = false;
        }

        imagePerkGravity = GameObject.Find("ButtonGravity").GetComponent<Image>();
        buttonPerkGravity = GameObject.Find("ButtonGravity").GetComponent<Button>();
        textPerkGravity = GameObject.Find("TextGravity").GetComponent<Text>();
        textPerkGravity.text = PlayerPrefs.GetInt(GRAVITY_PERK) + "X";
        isPerkGravityActivated = false;
        isPerkGravityCooldown = false;
        perkGravityCooldownTicks = 0f;
        if (perkGravityCount == 0)
        {
            buttonPerkGravity.interactable = false;
        }

        imagePerkSecondLive = GameObject.Find("ButtonSecondLive").GetComponent<Image>();
        buttonPerkSecondLive = GameObject.Find("ButtonSecondLive").GetComponent<Button>();
        textPerkSecondLive = GameObject.Find("TextSecondLive").GetComponent<Text>();
        textPerkSecondLive.text = PlayerPrefs.GetInt(SECOND_LIVE_PERK) + "X";
        isPerkSecondLiveActivated = false;
        secondLiveWasUsed = false;
        isPerkSecondLiveCooldown = false;
        perkSecondLiveCooldownTicks = 0f;
        if (perkSecondLiveCount == 0)
        {
            buttonPerkSecondLive.interactable = false;
        }

        WAS_USED = false;
    }

    private void SetPerkCooldown()
    {

    }

    /// <summary>
    /// Rereads the stocks and refreshes the labels. It only disables a button whose stock is zero
    /// and never re-enables one.
    /// </summary>
    public void UpdateScreenCount()
    {
        BuildPerks();

        textPerkSlowMotion.text = PlayerPrefs.GetInt(SLOW_MOTION_PERK) + "X";
        if (perkSlowMotionCount == 0)
        {
            buttonPerkSlowMotion.interactable = false;
        }

        textPerkGravity.text = PlayerPrefs.GetInt(GRAVITY_PERK) + "X";
        if (perkGravityCount == 0)
        {
            buttonPerkGravity.interactable = false;
        }

        textPerkSecondLive.text = PlayerPrefs.GetInt(SECOND_LIVE_PERK) + "X";
        if (perkSecondLiveCount == 0)
        {
            buttonPerkSecondLive.interactable = false;
        }
    }

    /// <summary>
    /// Loads each stock into its count field, first seeding a missing key with 10, so a fresh
    /// install starts with 10 of each perk.
    /// </summary>
    void BuildPerks()
    {
        if (PlayerPrefs.HasKey(SLOW_MOTION_PERK))
        {
            perkSlowMotionCount = PlayerPrefs.GetInt(SLOW_MOTION_PERK);
        }
        else
        {
            PlayerPrefs.SetInt(SLOW_MOTION_PERK, 10);
            perkSlowMotionCount = PlayerPrefs.GetInt(SLOW_MOTION_PERK);
        }

        if (PlayerPrefs.HasKey(GRAVITY_PERK))
        {
            perkGravityCount = PlayerPrefs.GetInt(GRAVITY_PERK);
        }
        else
        {
            PlayerPrefs.SetInt(GRAVITY_PERK, 10);
            perkGravityCount = PlayerPrefs.GetInt(GRAVITY_PERK);
        }

        if (PlayerPrefs.HasKey(SECOND_LIVE_PERK))
        {
            perkSecondLiveCount = PlayerPrefs.GetInt(SECOND_LIVE_PERK);
        }
        else
        {
            PlayerPrefs.SetInt(SECOND_LIVE_PERK, 10);
            perkSecondLiveCount = PlayerPrefs.GetInt(SECOND_LIVE_PERK);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each cooldown frame adds this much, so a full fill from 0 to 1 takes about 2000 Updates;
        // the cooldown counts frames, not seconds.
        float cooldownStep = 0.0005f;

        // Returning here freezes the cooldowns and the end-of-level check while paused.
        if(levelController.isPaused)
        {
            return;
        }

        if(usable)
        {
            // Runs once: the buttons are hidden on the first frame the level is over, and later
            // frames skip this block and fall through to the perk logic.
            if(levelController.isDead || levelController.levelIsDone)
            {
                usable = false;

                GameObject.Find("ButtonSlowMotion").SetActive(false);
                GameObject.Find("ButtonGravity").SetActive(false);
                GameObject.Find("ButtonSecondLive").SetActive(false);

                return;
            }
        }

        // Per-perk state machine. On the first frame after ActivatePerk, the button is disabled
        // and the label refreshed. On later frames, and only in infinity mode with stock left, the
        // cooldown fills and then re-enables the button. Otherwise the perk stays activated and
        // its button stays disabled.
        if (isPerkSlowMotionActivated)
        {
            if(buttonPerkSlowMotion.interactable)
            {
                buttonPerkSlowMotion.interactable = false;
                textPerkSlowMotion.text = PlayerPrefs.GetInt(SLOW_MOTION_PERK) + "X";
            }
            else if (isInfinityMode && PlayerPrefs.GetInt(SLOW_MOTION_PERK) > 0)
            {
                // The cooldown flag is raised on the first frame of this branch, so filling starts
                // in that same frame.
                if (!isPerkSlowMotionCooldown)
                {
                    isPerkSlowMotionCooldown = true;
                }

                if (isPerkSlowMotionCooldown)
                {
                    // Example: at 0.9995 one more step reaches about 1, and the following frame
                    // takes the else branch, which resets the flags and restores a full image.
                    if (perkSlowMotionCooldownTicks < 1f)
                    {
                        perkSlowMotionCooldownTicks += cooldownStep;
                        imagePerkSlowMotion.fillAmount = perkSlowMotionCooldownTicks;
                    }
                    else
                    {
                        isPerkSlowMotionCooldown = false;
                        isPerkSlowMotionActivated = false;
                        buttonPerkSlowMotion.interactable = true;
                        imagePerkSlowMotion.fillAmount = 1f;
                        perkSlowMotionCooldownTicks = 0f;
                    }
                }
            }
        }

        if(isPerkGravityActivated)
        {
            if (buttonPerkGravity.interactable)
            {
                buttonPerkGravity.interactable = false;
                textPerkGravity.text = PlayerPrefs.GetInt(GRAVITY_PERK) + "X";
            }
            else if (isInfinityMode && PlayerPrefs.GetInt(GRAVITY_PERK) > 0)
            {
                if (!isPerkGravityCooldown)
                {
                    isPerkGravityCooldown = true;
                }

                if (isPerkGravityCooldown)
                {
                    if (perkGravityCooldownTicks < 1f)
                    {
                        perkGravityCooldownTicks += cooldownStep;
                        imagePerkGravity.fillAmount = perkGravityCooldownTicks;
                    }
                    else
                    {
                        isPerkGravityCooldown = false;
                        isPerkGravityActivated = false;
                        buttonPerkGravity.interactable = true;
                        imagePerkGravity.fillAmount = 1f;
                        perkGravityCooldownTicks = 0f;
                    }
                }
            }
        }

        if(isPerkSecondLiveActivated)
        {
            if (buttonPerkSecondLive.interactable)
            {
                buttonPerkSecondLive.interactable = false;
                textPerkSecondLive.text = PlayerPrefs.GetInt(SECOND_LIVE_PERK) + "X";
            }
            else if (isInfinityMode && PlayerPrefs.GetInt(SECOND_LIVE_PERK) > 0)
            {
                if (!isPerkSecondLiveCooldown)
                {
                    isPerkSecondLiveCooldown = true;
                }

                // Unlike the other perks, the second-life cooldown waits for WAS_USED, so it
                // starts only after Restart has actually spent the extra life.
                if(isPerkSecondLiveCooldown && WAS_USED)
                {
                    if (perkSecondLiveCooldownTicks < 1f)
                    {
                        perkSecondLiveCooldownTicks += cooldownStep;
                        imagePerkSecondLive.fillAmount = perkSecondLiveCooldownTicks;
                    }
                    else
                    {
                        isPerkSecondLiveCooldown = false;
                        isPerkSecondLiveActivated = false;
                        buttonPerkSecondLive.interactable = true;
                        imagePerkSecondLive.fillAmount = 1f;
                        perkSecondLiveCooldownTicks = 0f;
                        WAS_USED = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spends one unit of stock in PlayerPrefs and flags the perk, but only when it is not already
    /// active and the stored count is at least 1. For example, a stock of 3 becomes 2, and Update
    /// shows "2X" on the next frame. The count fields are not touched here; UpdateScreenCount
    /// reloads them.
    /// </summary>
    public void ActivatePerk(Perks type)
    {
        if (type.Equals(Perks.GRAVITY))
        {
            int count = PlayerPrefs.GetInt(GRAVITY_PERK);

            if (!isPerkGravityActivated && count >= 1)
            {
                isPerkGravityActivated = true;

                PlayerPrefs.SetInt(GRAVITY_PERK, PlayerPrefs.GetInt(GRAVITY_PERK) - 1);
            }

            return;
        }

        if (type.Equals(Perks.SLOW_MOTION))
        {
            int count = PlayerPrefs.GetInt(SLOW_MOTION_PERK);

            if (!isPerkSlowMotionActivated && count >= 1)
            {
                isPerkSlowMotionActivated = true;

                PlayerPrefs.SetInt(SLOW_MOTION_PERK, PlayerPrefs.GetInt(SLOW_MOTION_PERK) - 1);
            }

            return;
        }

        if (type.Equals(Perks.SECOND_LIVE))
        {
            int count = PlayerPrefs.GetInt(SECOND_LIVE_PERK);

            if (!isPerkSecondLiveActivated && count >= 1)
            {
                isPerkSecondLiveActivated = true;

                PlayerPrefs.SetInt(SECOND_LIVE_PERK, PlayerPrefs.GetInt(SECOND_LIVE_PERK) - 1);
            }

            return;
        }
    }

}
