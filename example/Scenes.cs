/*
 * Builds every scene in code and registers each builder under its scene name, so loading a scene
 * by index or by name runs that builder. Make, Label, Button, Translated and Box each add one
 * object or component, and the scene builders combine them into the objects, fields and click
 * listeners that the scripts look up. Level assembles a level controller, the player, the
 * on-screen buttons, the shop and the free-coins panel. It then adds either a fixed course or a
 * block builder whose prefabs are filled in by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code where Unity would load them from files: each holds the objects
/// that its scripts look up, with the fields that the inspector would set. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>The build order: 0 Loading, 1 MainMenu, then the other screens and the levels.</summary>
    public static void Register()
    {
        // Loading is registered first, so it is index 0, the scene that Program.Start asks for.
        SceneManager.Register("Loading", () => new GameObject("Loading").AddComponent<Loading>());
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("GamemodeSelect", GamemodeSelect);
        SceneManager.Register("LevelSelect", LevelSelect);
        SceneManager.Register("Settings", Settings);
        SceneManager.Register("Info", Info);
        // Level names keep the "<type>_<id>" form that LevelController splits at the last
        // underscore: "Level_Infinity_1" gives type "Level_Infinity" and id 1, and winning
        // "Level_1" points to "Level_2".
        SceneManager.Register("Level_1", () => Level(false));
        SceneManager.Register("Level_2", () => Level(false));
        SceneManager.Register("Level_3", () => Level(false));
        SceneManager.Register("Level_Infinity_1", () => Level(true));
    }

    /// <summary>
    /// With no parent the object becomes a scene root; the position is local, so for a child it is
    /// an offset from the parent, and it defaults to the zero vector.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = position;
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every button gets an Image next to its Button; a listener is added only when one is passed,
    /// so buttons built without one depend on components added to them afterwards.
    /// </summary>
    static Button Button(string name, GameObject parent, UnityAction click = null)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (click != null) {
            button.onClick.AddListener(click);
        }
        return button;
    }

    /// <summary>
    /// This overload builds a button with no listener and adds a ButtonAdvanced whose type is its
    /// only setting.
    /// </summary>
    static ButtonAdvanced Button(string name, GameObject parent, ButtonAdvanced.ButtonType type)
    {
        ButtonAdvanced button = Button(name, parent).gameObject.AddComponent<ButtonAdvanced>();
        button.type = type;
        return button;
    }

    /// <summary>
    /// The label is a scene root that holds both texts, and TextTranslation chooses between them.
    /// </summary>
    static void Translated(string name, string russian, string english)
    {
        TextTranslation text = Label(name, null).gameObject.AddComponent<TextTranslation>();
        text.lang_ru = russian;
        text.lang_en = english;
    }

    /// <summary>
    /// A trigger box reports overlaps instead of blocking; the scenes below use solid boxes for
    /// ground and triggers for the zones the player passes through.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static void MainMenu()
    {
        MainMenu menu = Make("Main Menu").AddComponent<MainMenu>();
        // The menu object holds two panels: _MainMenu with the main buttons, and _Step1 with the
        // language choice, which the Language button reaches through LoadStep1.
        menu._MainMenu = Make("_MainMenu", menu.gameObject);
        Button("Play", menu._MainMenu, ButtonAdvanced.ButtonType.BUTTON_CHOOSE_GAMEMODE);
        Button("Settings", menu._MainMenu, ButtonAdvanced.ButtonType.BUTTON_SETTINGS);
        Button("Info", menu._MainMenu, ButtonAdvanced.ButtonType.BUTTON_INFO);
        Button("Reset Progress", menu._MainMenu, ButtonAdvanced.ButtonType.BUTTON_RESET);
        Button("VK", menu._MainMenu, ButtonAdvanced.ButtonType.BUTTON_VK);
        Button("Facebook", menu._MainMenu, ButtonAdvanced.ButtonType.BUTTON_FACEBOOK);
        Button("Language", menu._MainMenu, menu.LoadStep1);
        menu._Step1 = Make("_Step1", menu.gameObject);
        // The language is set before LoadMenu runs, so the menu is loaded again after the choice
        // is stored.
        Button("Русский", menu._Step1, () => { menu.SetLang("ru"); menu.LoadMenu(); });
        Button("English", menu._Step1, () => { menu.SetLang("en"); menu.LoadMenu(); });
        Translated("Title", "Банни-хоп", "Bunny Hop");
        CameraFly fly = Make("Menu Camera").AddComponent<CameraFly>();
        fly.speed = 1f;
        fly.smoothness = 1f;
    }

    static void GamemodeSelect()
    {
        Button("Level Select", null, ButtonAdvanced.ButtonType.BUTTON_LEVEL_SELECT);
        Button("Endless Mode", null, ButtonAdvanced.ButtonType.BUTTON_INFINITY);
        Button("Main Menu", null, ButtonAdvanced.ButtonType.BUTTON_MAIN_MENU);
    }

    static void LevelSelect()
    {
        // The Next Group and Previous Group buttons below are bound to this same LevelGroups
        // instance.
        LevelGroups groups = Make("Level Groups").AddComponent<LevelGroups>();
        Label("Text Group", null);
        GameObject group = Make("Group 1 Beginer");
        // This makes three buttons, "Level 1" to "Level 3", one for each timed level registered
        // above; each carries both sprites and a child label named "Text".
        for (int id = 1; id <= 3; id++) {
            LevelButton level = Button("Level " + id, group).gameObject.AddComponent<LevelButton>();
            level.spriteLocked = new Sprite { name = "Locked" };
            level.spriteUnlocked = new Sprite { name = "Unlocked" };
            Label("Text", level.gameObject);
        }
        Button("Next Group", null, groups.NextGroup);
        Button("Previous Group", null, groups.LastGroup);
        Button("Main Menu", null, ButtonAdvanced.ButtonType.BUTTON_MAIN_MENU);
    }

    static void Settings()
    {
        // The input field holds a placeholder and a text label as children; Program's "type Text
        // S1 = value" writes into the second one.
        GameObject field = Make("Input S1");
        Label("Placeholder S1", field);
        Label("Text S1", field);
        Button("Save", null, ButtonAdvanced.ButtonType.BUTTON_SETTINGS_SAVE);
        Button("Reset", null, ButtonAdvanced.ButtonType.BUTTON_SETTINGS_RESET);
        GameObject bloom = Make("Bloom");
        // Bloom carries a Toggle and a ButtonToggle on one object, so a click from Program flips
        // the toggle.
        bloom.AddComponent<Toggle>();
        bloom.AddComponent<ButtonToggle>();
        Button("Main Menu", null, ButtonAdvanced.ButtonType.BUTTON_MAIN_MENU);
    }

    static void Info()
    {
        Translated("Info Text", "Прыгай и не падай.", "Jump and don't fall.");
        Button("Main Menu", null, ButtonAdvanced.ButtonType.BUTTON_MAIN_MENU);
    }

    /// <summary>A timed level with its course, or the endless level with its block builder.</summary>
    static void Level(bool endless)
    {
        // LevelController.Start and UnityRewardedVideo.AddCoins find their partners with
        // GetComponent, so all of these components must share this one object.
        GameObject controller = Make("Level Controller");
        controller.tag = "GameController";
        controller.AddComponent<LevelController>();
        controller.AddComponent<PerksController>().isInfinityMode = endless;
        controller.AddComponent<ShopController>();
        UnityRewardedVideo video = controller.AddComponent<UnityRewardedVideo>();
        controller.AddComponent<Countdown>();
        controller.AddComponent<CursorController>().lockCursor = true;

        // The player is built before the buttons because the Auto Run listener below is bound to
        // the player's FPSWalkerEnhanced.
        GameObject player = Player(endless);
        Make("Step Audio Source").AddComponent<AudioSource>();

        Label("Text Timer", null);
        Label("Text Money", null);
        // Each perk button gets a child label for its text.
        Label("TextSlowMotion", Button("ButtonSlowMotion", null, ButtonAdvanced.ButtonType.BUTTON_ADD_PERK_SLOW_MOTION).gameObject);
        Label("TextGravity", Button("ButtonGravity", null, ButtonAdvanced.ButtonType.BUTTON_ADD_PERK_GRAVITY).gameObject);
        Label("TextSecondLive", Button("ButtonSecondLive", null, ButtonAdvanced.ButtonType.BUTTON_ADD_PERK_SECOND_LIVE).gameObject);
        Button("Pause", null, ButtonAdvanced.ButtonType.BUTTON_PAUSE);
        Button("Restart Level", null, ButtonAdvanced.ButtonType.BUTTON_RESTART_LEVEL);
        Button("Main Menu", null, ButtonAdvanced.ButtonType.BUTTON_MAIN_MENU);
        // Only timed levels get a Next Level button.
        if (!endless) {
            Button("Next Level", null, ButtonAdvanced.ButtonType.BUTTON_NEXT_LEVEL);
        }
        Button("Shop Button", null, ButtonAdvanced.ButtonType.BUTTON_SHOP);
        Button("Change View", null, ButtonAdvanced.ButtonType.BUTTON_CHANGE_VIEW);
        Button("Auto Run", null, player.GetComponent<FPSWalkerEnhanced>().MobileStartJump);
        Shop();

        // The free-coins panel is the object stored in rewardedVid, with its watch and close
        // buttons as children.
        video.rewardedVid = Make("Free Coins");
        Button("Watch Video", video.rewardedVid, ButtonAdvanced.ButtonType.BUTTON_REWARDED_VIDEO);
        Button("Close Free Coins", video.rewardedVid, ButtonAdvanced.ButtonType.BUTTON_CLOSE_FREE_COINS);
        Make("Misc").AddComponent<RandomSkyBox>();

        if (endless) {
            // The start platform is 12 by 1 by 12 and centred 0.5 below the origin, so its top
            // lies at height 0, below the player, who starts at height 1.
            Box(Make("Start Platform", null, new Vector3(0f, -0.5f, 0f)), new Vector3(12f, 1f, 12f), false);
            LevelBuilder builder = Make("Level Constructor").AddComponent<LevelBuilder>();
            GameObject prefabs = Make("Prefabs");
            // The prefabs sit under an inactive root, so the scripts on the blocks don't run
            // there.
            prefabs.SetActive(false);
            // GetFields with no flags returns only public fields, so each public field whose name
            // starts with "block_" gets its own block, named after the field.
            foreach (FieldInfo field in typeof(LevelBuilder).GetFields().Where(f => f.Name.StartsWith("block_"))) {
                field.SetValue(builder, Block(field.Name, prefabs));
            }
        } else {
            Course();
        }
    }

    static GameObject Player(bool endless)
    {
        GameObject player = Make("Player", null, new Vector3(0f, 1f, 0f));
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        FPSWalkerEnhanced walker = player.AddComponent<FPSWalkerEnhanced>();
        walker.airControl = true;
        walker.isInfinity = endless;
        walker.stepSounds = new[] { new AudioClip { name = "Step" } };
        player.AddComponent<TrailRenderer>();
        PlayerSettings settings = player.AddComponent<PlayerSettings>();
        // Each public Material field of PlayerSettings receives a new material named after that
        // field.
        foreach (FieldInfo field in typeof(PlayerSettings).GetFields().Where(f => f.FieldType == typeof(Material))) {
            field.SetValue(settings, new Material(field.Name));
        }

        // The camera rig sits 0.6 above the player's origin, and both the first-person and
        // third-person cameras are its children, so both turn with the mouse look.
        SimpleSmoothMouseLook look = Make("Camera Look", player, new Vector3(0f, 0.6f, 0f)).AddComponent<SimpleSmoothMouseLook>();
        look.characterBody = player;
        Make("Main Camera FPS", look.gameObject);
        ThirdPersonCamera camera = Make("Main Camera TPS", look.gameObject).AddComponent<ThirdPersonCamera>();
        camera.minPosY = 2f;
        camera.maxPosY = 4f;
        camera.minPosZ = -5f;
        camera.maxPosZ = -9f;

        GameObject model = Make("Player Model", player);
        SimpleAnimation animation = model.AddComponent<SimpleAnimation>();
        animation.head = Make("Head", model).transform;
        animation.handLeft = Make("Hand Left", model).transform;
        animation.handRight = Make("Hand Right", model).transform;
        animation.legLeft = Make("Leg Left", model).transform;
        animation.legRight = Make("Leg Right", model).transform;
        // The x values are mirrored: the left hand and right leg share a base of 40, the right
        // hand and left leg share -40, and each MOD value has the opposite sign of its limb's
        // base.
        animation._handLeftBASE = animation._legRightBASE = new Vector3(40f, 0f, 0f);
        animation._handRightBASE = animation._legLeftBASE = new Vector3(-40f, 0f, 0f);
        animation._handLeftMOD = animation._legRightMOD = new Vector3(-40f, 0f, 0f);
        animation._handRightMOD = animation._legLeftMOD = new Vector3(40f, 0f, 0f);
        // Both models are children of Player Model, alongside the limbs.
        settings.defaultModel = Make("Default Model", model);
        settings.ninjaModel = Make("Ninja Model", model);
        return player;
    }

    static void Shop()
    {
        GameObject shop = Make("Shop");
        GameObject main = Make("ShopList", shop);
        // ShopList holds one button for each category, and each button's ShopButtonHelper carries
        // the list type for that category.
        Make("Perks", main).AddComponent<Button>().gameObject.AddComponent<ShopButtonHelper>().type = ShopController.GUI_TYPE.SHOP_PERKS_LIST;
        Make("Trails", main).AddComponent<Button>().gameObject.AddComponent<ShopButtonHelper>().type = ShopController.GUI_TYPE.SHOP_TRAILS_LIST;
        Make("Models", main).AddComponent<Button>().gameObject.AddComponent<ShopButtonHelper>().type = ShopController.GUI_TYPE.SHOP_MODELS_LIST;

        GameObject perks = Make("ShopPerksList", shop);
        // Perks cost 20 each, every trail except the free default costs 50, and the ninja model
        // costs 150.
        Item<ItemPerk>(perks, PerksController.SLOW_MOTION_PERK, 20);
        Item<ItemPerk>(perks, PerksController.GRAVITY_PERK, 20);
        Item<ItemPerk>(perks, PerksController.SECOND_LIVE_PERK, 20);

        GameObject trails = Make("ShopTrailsList", shop);
        Item<ItemTrail>(trails, "ITEM_DEFAULT", 0);
        // Trail ids are "ITEM_" followed by the colour, such as "ITEM_RED".
        foreach (string trail in new[] { "RED", "BLUE", "GREEN", "ORANGE", "PINK", "YELLOW", "PURPLE", "TUEQUOISE", "ACID" }) {
            Item<ItemTrail>(trails, "ITEM_" + trail, 50);
        }

        GameObject models = Make("ShopModelList", shop);
        Item<ItemModel>(models, "DEFAULT", 0);
        Item<ItemModel>(models, "NINJA", 150);
    }

    static void Item<T>(GameObject list, string id, int price) where T : ItemShop, new()
    {
        // Each item is a button named after its id, with a child "State" object holding an Image,
        // a Text and a ShopItemState.
        T item = Button(id, list).gameObject.AddComponent<T>();
        item.itemID = id;
        item.price = price;
        GameObject state = Make("State", item.gameObject);
        state.AddComponent<Image>();
        state.AddComponent<Text>();
        state.AddComponent<ShopItemState>();
    }

    /// <summary>A straight course: start zone, a glowing panel, a jump panel, the finish, and the
    /// fall trigger under the floor.</summary>
    static void Course()
    {
        // The floor is 90 long and centred at z 35, so it runs from z -10 to 80, with its top at
        // height 0.
        Box(Make("Floor", null, new Vector3(0f, -0.5f, 35f)), new Vector3(10f, 1f, 90f), false);
        // The start zone is a trigger spanning z -3 to 3, around the player's starting point.
        Box(Make("Start Zone", null, new Vector3(0f, 1f, 0f)), new Vector3(10f, 4f, 6f), true).gameObject.AddComponent<StartTimer>();

        // The glowing panel spans z 7 to 9; its Renderer carries the red emissive material, and
        // Panel gets a lifetime of 60 and a peak emission of 2.
        GameObject panel = Make("Panel", null, new Vector3(0f, 1f, 8f));
        Box(panel, new Vector3(10f, 4f, 2f), true);
        Material glow = new Material("Panel Glow");
        glow.SetColor("_EmissionColor", Color.red);
        panel.AddComponent<Renderer>().material = glow;
        Panel fade = panel.AddComponent<Panel>();
        fade.maxLiveTime = 60;
        fade.maxEmission = 2f;

        // The jump panel spans z 15 to 17; the finish wall spans z 59 to 61 and reaches from
        // height -10 to 30.
        Box(Make("Panel Jump", null, new Vector3(0f, 1f, 16f)), new Vector3(10f, 4f, 2f), true).gameObject.AddComponent<PanelJump>();
        Box(Make("Finish", null, new Vector3(0f, 10f, 60f)), new Vector3(10f, 40f, 2f), true).gameObject.AddComponent<StopTimer>();
        // The restart trigger is 400 wide and spans heights -12 to -8, well below the floor's top
        // at 0.
        Box(Make("Restart", null, new Vector3(0f, -10f, 35f)), new Vector3(400f, 4f, 400f), true).gameObject.AddComponent<Restart>();
    }

    static GameObject Block(string name, GameObject prefabs)
    {
        // A block is a solid 12 by 12 slab with a renderer, plus a 12-wide barrier one unit above
        // it that is listed in its BlockData.
        GameObject block = Make(name, prefabs);
        Box(block, new Vector3(12f, 1f, 12f), false);
        block.AddComponent<Renderer>().material = new Material("Block");
        GameObject barrier = Make("Barrier", block, new Vector3(0f, 1f, 0f));
        Box(barrier, new Vector3(12f, 1f, 1f), false);
        block.AddComponent<BlockData>().barriers = new[] { barrier };
        block.AddComponent<BoxData>();
        return block;
    }
}
