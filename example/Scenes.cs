/*
 * Builds each scene's object tree in code and maps scene names to their builders, with Level at
 * build index 5. Small helpers compose the objects: Go makes a positioned child, Add puts a
 * component on a new object, and Label, Button, On, Script, Nav and Screen layer text, click
 * handlers and fading panels on top. Every builder calls Common first, so each scene gets the
 * translation, collection, purchase and analytics objects. Clicks reach the scripts through
 * EventDelegate entries that name a target and a method.
 */
using System.Collections.Generic;
using System.Linq;
using Slender;
using Slender.LevelGenerator;
using UnityEngine;

// The scenes as the engine's editor would hold them, built in code: objects, their scripts, the
// inspector values and the buttons' handlers. Registered in build order.
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Comics", Comics);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("LoadScene", LoadScene);
        // Build index 5: the game counts scenes above 4 as levels.
        Engine.AddScene("Antehall Scene", Level, 5);
    }

    /// <summary>
    /// The parent is set with worldPositionStays false and then the local position, so x, y and z
    /// count from the parent's origin.
    /// </summary>
    public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Each call makes a new object of its own for the component.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null) where T : Component { return Go(name, parent).AddComponent<T>(); }

    /// <summary>
    /// Every sound field these scenes fill gets the clip this loads by one fixed name.
    /// </summary>
    public static AudioClip Clip() { return SoundManager.Load("placeholder"); }

    public static UILabel Label(string name, GameObject parent, string key = null)
    {
        var label = Add<UILabel>(name, parent);
        // Given a key, a TranslationLabel with that key as Parameter is added next to the label.
        if (key != null) label.gameObject.AddComponent<TranslationLabel>().Parameter = key;
        return label;
    }

    public static UIButton Button(string name, GameObject parent, MonoBehaviour target = null, params string[] methods)
    {
        var button = Add<UIButton>(name, parent);
        On(button, target, methods);
        return button;
    }

    /// <summary>
    /// Takes any component and looks up the UIButton on the same object, so a script on the
    /// button's object can be passed. Handlers are added in the order given; with no method names
    /// the loop adds nothing, so a null target is never used.
    /// </summary>
    public static void On(Component button, MonoBehaviour target, params string[] methods)
    {
        foreach (var method in methods) button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
    }

    // A button with its own script, whose methods the click calls.
    public static T Script<T>(string name, GameObject parent, params string[] methods) where T : MonoBehaviour
    {
        // The button is made with no handlers, the script is added, and only then are handlers
        // bound to the script.
        var button = Button(name, parent);
        var script = button.gameObject.AddComponent<T>();
        On(button, script, methods);
        return script;
    }

    public static GUIButtonScript Nav(string name, GameObject parent, MainMenuState state)
    {
        // The click calls SetScreen on the script, which holds the target state in Screen.
        var button = Script<GUIButtonScript>(name, parent, "SetScreen");
        button.Screen = state;
        return button;
    }

    // A menu screen that fades in and out.
    public static GameObject Screen(string name, GameObject parent)
    {
        var screen = Go(name, parent);
        screen.AddComponent<UIPanel>();
        // Both tweens start disabled so that nothing fades until a tween is started.
        screen.AddComponent<TweenAlpha>().enabled = false;
        screen.AddComponent<TweenColor>().enabled = false;
        return screen;
    }

    static GameObject Shield(GameObject parent)
    {
        var shield = Add<UISprite>("WhiteShield", parent);
        shield.gameObject.AddComponent<TweenAlpha>().duration = 0.3f;
        return shield.gameObject;
    }

    static void Common()
    {
        var translations = Add<TranslationManager>("Translations");
        translations.XmlFile = Resources.Load<TextAsset>("Translations");
        translations.gameObject.AddComponent<TranslationInitializer>();
        // The collection save text is read from the Collection text asset.
        Add<CollectionManager>("Collection")._itemsSave = Resources.Load<TextAsset>("Collection").text;
        Add<Purchaser>("Purchaser");
        Add<GAManager>("Analytics");
    }

    /// <summary>
    /// The same shown value sets both the sprite's start alpha and both tweens' factor, so a panel
    /// built with 1 starts visible and one built with 0 starts hidden. Both tweens last 0.5
    /// seconds, the colour tween starts from gray, and the caption label repeats the panel's name
    /// so Print shows which panel is up.
    /// </summary>
    static Comic1ScreenController Panel(string name, GameObject parent, float shown)
    {
        var panel = Go(name, parent);
        panel.AddComponent<AudioSource>();
        panel.AddComponent<UISprite>().alpha = shown;
        var comic = panel.AddComponent<Comic1ScreenController>();
        comic.AlphaTweener = panel.AddComponent<TweenAlpha>();
        comic.ColorTweener = panel.AddComponent<TweenColor>();
        comic.ColorTweener.from = Color.gray;
        comic.AlphaTweener.tweenFactor = comic.ColorTweener.tweenFactor = shown;
        comic.AlphaTweener.duration = comic.ColorTweener.duration = 0.5f;
        comic.AlphaTweener.enabled = comic.ColorTweener.enabled = false;
        Label("Caption", panel).text = name;
        return comic;
    }

    public static void Comics()
    {
        Common();
        var root = Go("Comics");
        root.AddComponent<AudioSource>();
        var comics = root.AddComponent<ComicsController>();
        comics.Duration = 60;
        // Comic1Panel starts shown and Comic2Panel hidden.
        comics.Screens = new[] { Panel("Comic1Panel", root, 1), Panel("Comic2Panel", root, 0) };
        comics.Loading = Label("Loading", root).gameObject;
        comics.Skip = Button("Skip", root, comics, "SkipComics").gameObject;
        Button("Next", root, comics, "ShowNext");
        comics.BlackScreen = Add<Animation>("BlackScreen", root);
        // The black screen's animation has one clip, Fade, of 0.5 seconds.
        comics.BlackScreen.clip = new AnimationClip { name = "Fade", length = 0.5f };
    }

    /// <summary>
    /// Shared by the main menu and the level. Level passes its LvlMainScript and
    /// GameplayMenuControl, so these are taken as MainScript and MainMenuControl. The three sliders
    /// become the main script's volume and sensitivity controls.
    /// </summary>
    static void Settings(GameObject menuGo, MainMenuControl menu, MainScript main)
    {
        var settings = menu.SettingsGo = Screen("Settings", menuGo);
        main.VolumeSliderSFX = Add<UISlider>("SfxVolume", settings);
        main.VolumeSliderMusic = Add<UISlider>("MusicVolume", settings);
        main.SensSlider = Add<UISlider>("Sensitivity", settings);
        // Apply runs its Apply handler before SetScreen returns to the main screen; Cancel does
        // the same with Cancel.
        Script<ApplyButtonScript>("Apply", settings, "Apply", "SetScreen").Screen = MainMenuState.MainScreen;
        menu.SettingsCancelButton = Script<CancelButtonScript>("Cancel", settings, "Cancel", "SetScreen");
        menu.SettingsCancelButton.Screen = MainMenuState.MainScreen;
    }

    public static void MainMenu()
    {
        Common();
        var main = Add<MainScript>("Main");
        var menuGo = Go("Menu");
        menuGo.AddComponent<AudioSource>();
        var menu = menuGo.AddComponent<MainMenuControl>();

        var home = menu.MainScreenGo = Screen("MainScreen", menuGo);
        var play = Nav("Play", home, MainMenuState.LevelSelect);
        // Play gets a second handler, so a click both switches to level select and calls
        // ChangeTrack.
        On(play, play.gameObject.AddComponent<SynchronizationClick>(), "ChangeTrack");
        Nav("Collection", home, MainMenuState.ItemCollection);
        Nav("Settings", home, MainMenuState.Settings);
        Nav("Credits", home, MainMenuState.Credits);
        Nav("Exit", home, MainMenuState.Exit);
        var rate = Script<AdvertismentButton>("Rate", home, "OpenUrl");
        // The Rate button is marked with RateButton and calls OpenUrl on click.
        rate.RateButton = true;
        rate.AndroidAdvURLFree = "https://store.example/android/free";
        rate.AppleAdvURLFree = "https://store.example/ios/free";
        var promo = Add<MoreSlender>("Promo", home);
        promo.Anim = promo.gameObject.AddComponent<TweenPosition>();
        promo.Anim.to = new Vector3(0, 100, 0);
        // The promo tween aims at (0, 100, 0) and stays disabled until started.
        promo.Anim.enabled = false;
        Button("MoreGames", home, promo, "Click");

        var levels = menu.LevelSelectGo = Screen("LevelSelect", menuGo);
        var level = Script<LvlButtonScript>("Antehall", levels, "LoadLevel");
        // The scene name must match the name Register gives the level, or this button loads
        // nothing known.
        level.SceneName = "Antehall Scene";
        level.MainMenuControl = menu;
        level.WhiteScreen = Add<UISprite>("WhiteScreen", levels).gameObject;
        var toMain = Nav("Back", levels, MainMenuState.MainScreen);
        // The Back button of level select also calls ChangeTrack on its SynchronizationBack.
        On(toMain, toMain.gameObject.AddComponent<SynchronizationBack>(), "ChangeTrack");

        var collection = menu.ItemCollectionGo = Screen("Collection", menuGo);
        var grid = Add<UIScrollView>("Grid", collection);
        // The free collection object is the scroll view that holds the item grid.
        collection.AddComponent<FREEPaidCollectionControl>().FREECollection = grid.gameObject;
        var description = Screen("ItemDescription", collection);
        var text = description.AddComponent<MainMenuCollectionItemDescription>();
        text.NameLabel = Label("ItemName", description);
        text.DescriptionLabel = Label("ItemText", description);
        text.Icon = Add<UISprite>("ItemIcon", description);
        // The description panel starts hidden.
        description.SetActive(false);
        var items = menu.ItemCollectionController = collection.AddComponent<MainMenuItemCollectionController>();
        // The same panel is given to both the controller and the menu.
        items.ItemDescriptionPanel = menu.ItemDescriptionFrame = description;
        items.ScrollableArea = grid;
        items.ContentContainer = grid.transform;
        items.VertCount = 3;
        items.Offset = 10;
        items.Delta = 100;
        Button("CloseItem", description, items, "HideItemDescription");
        // The item prefab's own button calls ShowItemDescription on its MainMenuCollectionItem. It
        // also gets a UIDragScrollView and a Star child.
        var item = Engine.Prefab("Item");
        var entry = item.AddComponent<MainMenuCollectionItem>();
        entry.Sprite = item.AddComponent<UISprite>();
        entry.Star = Add<UISprite>("Star", item).gameObject;
        item.AddComponent<UIDragScrollView>();
        item.AddComponent<UIButton>().onClick.Add(new EventDelegate(entry, "ShowItemDescription"));
        items.MenuCollectionItemPrefab = item;
        Nav("Back", collection, MainMenuState.MainScreen);

        // Settings must run first, because the reset button below is placed under menu.SettingsGo,
        // which Settings sets.
        Settings(menuGo, menu, main);
        var reset = Script<ResetTutorialButton>("ResetTutorial", menu.SettingsGo, "ResetTut");
        reset.Label = Label("TutorialState", menu.SettingsGo);
        // The UIButton the reset script uses is the one Script created on the same object.
        reset.Button = reset.GetComponent<UIButton>();

        var credits = menu.CreditsGo = Screen("Credits", menuGo);
        Script<UrlButton>("Site", credits, "OpenBrowser").Url = new[] { "https://developers.example/" };
        // The first two labels appear by language and the third only in the paid edition, as each
        // AppearIn value sets.
        Label("InRussian", credits).gameObject.AddComponent<RusEngObject>().AppearIn = RusEngObject.eRusEng.Russian;
        Label("InEnglish", credits).gameObject.AddComponent<RusEngObject>().AppearIn = RusEngObject.eRusEng.English;
        Label("PaidOnly", credits).gameObject.AddComponent<FREEPAIDObject>().AppearIn = FREEPAIDObject.FREEPAID.PAIDOnly;
        Nav("Back", credits, MainMenuState.MainScreen);

        // Exit is a plain object, not a Screen, so it has no panel or fade tweens.
        var exit = menu.ExitGo = Go("Exit", menuGo);
        var dialog = exit.AddComponent<ExitFrameController>();
        Label("Question", exit, "Exit_Question");
        Button("Yes", exit, dialog, "Exit");
        var no = Button("No", exit, dialog, "Cancel");
        var back = no.gameObject.AddComponent<GUIButtonScript>();
        back.Screen = MainMenuState.MainScreen;
        // No calls the dialog's Cancel first, then SetScreen back to the main screen.
        On(no, back, "SetScreen");
    }

    public static void LoadScene()
    {
        Common();
        var loader = Add<LevelLoader>("Loader");
        // The hint label is a child of the loader's object.
        loader.Label = Label("Hint", loader.gameObject);
    }

    /// <summary>
    /// Each pickup prefab gets a 0.3-unit box collider, a renderer, the item script with its sound,
    /// and a Hand particle child that starts inactive.
    /// </summary>
    static T Pickup<T>(string name) where T : PickableItem
    {
        var prefab = Engine.Prefab(name);
        prefab.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
        prefab.AddComponent<MeshRenderer>();
        var item = prefab.AddComponent<T>();
        item.AC = Clip();
        item.Hand = Add<ParticleSystem>("Hand", prefab);
        item.Hand.gameObject.SetActive(false);
        return item;
    }

    static void LeaveButtons(GameObject screen)
    {
        var leave = Script<VideoButton>("Menu", screen, "ShowVideo");
        // Menu is a VideoButton with both Leave and LoadLvl set, and a SceneLoad that names
        // MainMenu. Restart is a RestartButtonScript with LoadLvl set.
        leave.Leave = leave.LoadLvl = true;
        leave.gameObject.AddComponent<SceneLoad>().LevelName = "MainMenu";
        Script<RestartButtonScript>("Restart", screen, "ShowVideo").LoadLvl = true;
    }

    public static void Level()
    {
        Common();
        Add<AstarPath>("Pathfinder");

        var player = Go("Player", null, 0, 1.6f, 0);
        // The tag matters: SlenderAI counts itself seen only when its ray hits a collider tagged
        // Player, and here that is the CharacterController.
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        // Two AudioSources are needed because PlayerScript.Awake takes the first and the second;
        // with fewer, Awake throws.
        player.AddComponent<AudioSource>();
        var playerScript = player.AddComponent<PlayerScript>();
        playerScript.UseRange = 3;
        playerScript.MaxKeys = 3;
        playerScript.LeftStep = playerScript.RightStep = new[] { Clip() };
        var camera = Add<Camera>("PlayerCamera", player);
        // Tagging it MainCamera makes it Camera.main, which Program.Print uses to list items on
        // screen.
        camera.tag = "MainCamera";
        var move = player.AddComponent<PlayerMovementController>();
        move.PlayerCam = camera.transform;
        move.StartSpeed = 2;
        move.RunSpeed = 4;
        move.TouchAreaRadius = 0.5f;
        move.ViewAngle = 60;
        move.Sensitivity = 0.8f;
        move.YSensitivity = 1;
        move.BobbingDelta = 0.015f;
        move.BobbingPeriod = 0.17f;

        var uiCamera = Add<Camera>("UICamera");
        // The HUD camera is orthographic and placed one unit back from the origin.
        uiCamera.orthographic = true;
        uiCamera.transform.position = new Vector3(0, 0, -1);
        var main = Add<LvlMainScript>("Main");
        var menuGo = Go("Menu");
        menuGo.AddComponent<AudioSource>();
        var menu = menuGo.AddComponent<GameplayMenuControl>();

        var hudGo = menu.GuiGo = Go("Hud", menuGo);
        hudGo.AddComponent<AudioSource>();
        var hud = hudGo.AddComponent<GameplayHudController>();
        hud.NguiCamera = uiCamera;
        var hp = Go("HpPanel", hudGo);
        hud.HpSlider = Add<UISlider>("HpBar", hp);
        hud.HpLabel = Label("Hp", hp);
        hud.HpYellowTweenAlpha = Add<UISprite>("HpFlash", hp).gameObject.AddComponent<TweenAlpha>();
        hud.HpYellowTweenAlpha.enabled = false;
        hud.HpRedBack = Add<UISprite>("HpRed", hp);
        var keyFrame = hud.KeyFrame = Go("KeyFrame", hudGo, 0.8f, 0.8f);
        hud.KeysLabel = Label("Keys", keyFrame);
        hud.KeyIcon = Add<UISprite>("KeyIcon", keyFrame).gameObject;
        var locketFrame = hud.CollectionItemFrame = Go("LocketFrame", hudGo, 0.8f, 0.6f);
        hud.CollectionItemLabel = Label("Locket", locketFrame);
        hud.CollectionItemIcon = Add<UISprite>("LocketIcon", locketFrame).gameObject;
        hud.KeyPickupAnimationTrf = Add<UISprite>("FlyingKey", hudGo).transform;
        hud.CollectionItemPickupAnimationTrf = Add<UISprite>("FlyingLocket", hudGo).transform;
        hud.KeyAnimationTime = hud.CollectionItemAnimationTime = 0.5f;
        hud.KeyCountGo = Label("KeyFound", hudGo).gameObject;
        // In a level the menu's main screen is the pause screen, so Pause calls Pause and then
        // SetScreen to MainScreen, which shows it.
        var pause = menu.PauseButton = Script<PauseButtonScript>("Pause", hudGo, "Pause", "SetScreen");
        pause.Screen = MainMenuState.MainScreen;
        var noise = Add<UI2DSprite>("Noise", hudGo);
        // The noise sprite starts invisible; SlenderAI sets its alpha while the player looks at
        // the enemy.
        noise.alpha = 0;

        var pauseScreen = menu.MainScreenGo = Screen("PauseScreen", menuGo);
        // Resume calls Pause again and then switches to the GUI state, the HUD.
        Script<PauseButtonScript>("Resume", pauseScreen, "Pause", "SetScreen").Screen = MainMenuState.GUI;
        Nav("Settings", pauseScreen, MainMenuState.Settings);
        LeaveButtons(pauseScreen);
        Settings(menuGo, menu, main);

        var win = menu.WinScreenGo = Screen("WinScreen", menuGo);
        win.AddComponent<AudioSource>();
        var winScreen = win.AddComponent<WinScreenController>();
        winScreen.IconUiSprite = Add<UISprite>("ItemIcon", win);
        winScreen.CollectionItemIconGo = Add<UISprite>("Locket", win).gameObject;
        winScreen.WhiteShieldGo = Shield(win);
        winScreen.ItemDescriptionLabel = Label("ItemText", win);
        LeaveButtons(win);

        var lose = menu.LoseScreenGo = Screen("LoseScreen", menuGo);
        var loseScreen = lose.AddComponent<LoseScreenController>();
        loseScreen.iconUiSprite = Add<UISprite>("ItemIcon", lose);
        loseScreen.CollectionItemIconGo = Add<UISprite>("Locket", lose).gameObject;
        loseScreen.WhiteShieldGo = Shield(lose);
        loseScreen.DeathCauseUiLabel = Label("Cause", lose);
        loseScreen.CollectionItemUiLabel = Label("ItemText", lose);
        loseScreen.SaveButton = Button("Save", lose, loseScreen, "Save").gameObject;
        // The Save button also gets a UISprite.
        loseScreen.SaveButton.AddComponent<UISprite>();
        loseScreen.PleaseWaitMessageGo = Label("PleaseWait", lose).gameObject;
        // The please-wait message starts hidden.
        loseScreen.PleaseWaitMessageGo.SetActive(false);
        Script<DebugSaveBtn>("DebugSave", lose, "Save");
        LeaveButtons(lose);

        var tutorialGo = Go("Tutorial", menuGo);
        tutorialGo.AddComponent<AudioSource>();
        var tutorial = tutorialGo.AddComponent<TutorialController>();
        tutorial.HudController = hud;
        tutorial.HpPanel = hp;
        tutorial.LocketFrame = locketFrame;
        tutorial.KeyFrame = keyFrame;
        tutorial.PauseButton = pause.gameObject;
        tutorial.TutorialContainer = Go("TutorialScreens", tutorialGo);
        // There is one screen for each TutorialState from 1 to 13, named after the state. Each
        // Next button sets the following state, and the last one sets None. For example, i = 0
        // builds StartTutorial whose Next sets StartTutorial1, and i = 12 builds EndScreen3 whose
        // Next sets None.
        var screens = new GameObject[13];
        for (var i = 0; i < screens.Length; i++)
        {
            screens[i] = Go(((TutorialState)(i + 1)).ToString(), tutorial.TutorialContainer);
            Label("Text", screens[i]).text = "Tutorial " + (i + 1) + "/13: " + (TutorialState)(i + 1);
            Script<TutorialChangeStateButton>("Next", screens[i], "SetTutorialState").State = i == 12 ? TutorialState.None : (TutorialState)(i + 2);
        }
        // The screens are assigned in the enum's order, StartTutorial through EndScreen3.
        tutorial.StartScreen = screens[0];
        tutorial.StartScreen1 = screens[1];
        tutorial.StartScreen2 = screens[2];
        tutorial.StartScreen3 = screens[3];
        tutorial.StartScreen4 = screens[4];
        tutorial.WalkingTutorialScreen = screens[5];
        tutorial.HpTutorial = screens[6];
        tutorial.KeysTutorial = screens[7];
        tutorial.CollectionTutorial = screens[8];
        tutorial.Collection2Tutorial = screens[9];
        tutorial.EndScreen1 = screens[10];
        tutorial.EndScreen2 = screens[11];
        tutorial.EndScreen3 = screens[12];
        // The clip list holds 26 entries, all the same clip.
        tutorial.AC = Enumerable.Repeat(Clip(), 26).ToList();

        var items = Add<ItemManager>("Items");
        items.Keys.Add(Pickup<KeyScript>("Key").gameObject);
        var heal = Pickup<HealScript>("Heal");
        heal.HealAmount = 25;
        items.Heals.Add(heal.gameObject);
        items.CollectItem = Pickup<CollectItemScript>("Locket").gameObject;
        items.KeyCount = 3;
        items.KeyRange = items.HealRange = 0.4f;
        // ~0 sets every bit, so every layer counts for taking items.
        items.TakeLayerMask = ~0;
        for (var i = 0; i < 7; i++)
        {
            // The seven points lie at y 1 and z 1.8, with x running from -1.5 to 1.5 in steps of
            // 0.5; i = 6 gives x 1.5. Each point accepts heals and collect items.
            var point = Go("Point" + i, null, -1.5f + 0.5f * i, 1, 1.8f).AddComponent<ItemPoint>();
            point.Heals = point.CollectItems = true;
        }

        var graph = Add<GraphNodeManager>("Graph");
        // Every node links to each of the other three, which makes 12 AddLink calls in all.
        var nodes = Enumerable.Range(0, 4).Select(i => Add<GraphNode>("Node" + i, graph.gameObject)).ToArray();
        foreach (var a in nodes)
            foreach (var b in nodes.Where(b => b != a))
                a.AddLink(b);
        var door = Add<RandomDoorController>("Door");
        // The door sits between Node0 and Node1 and owns the waypoint at z 10 as its cut waypoint.
        door.Bind(nodes[0], nodes[1]);
        door.CuttedWaypoints = new[] { Go("DoorWaypoint", null, 0, 1, 10).AddComponent<WayPoint>() };
        Go("Waypoint1", null, 0, 1, -10).AddComponent<WayPoint>();
        Go("Waypoint2", null, 0, 1, -6).AddComponent<WayPoint>();

        // With the player still at its start, the waypoints lie about 6, 10 and 10 units from the
        // player. MoveCloser therefore jumps the enemy from z -14 to Waypoint2 at z -6.
        var enemy = Go("Enemy", null, 0, 1, -14).AddComponent<SlenderAI>();
        enemy.PlayerCamera = camera;
        // An all-ones mask lets the enemy's sight ray hit colliders on any layer.
        enemy.pLayerMask = ~0;
        enemy.NoiseAS = enemy.gameObject.AddComponent<AudioSource>();
        enemy.NoiseSprite = noise;
        Go("Ambience", null, 2, 1, 2).AddComponent<BackgroundSound>().SoundFromGroup = true;

        var trap = Go("Trap", null, 0, 1, 4);
        var trigger = trap.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        // The trigger box is 3 units wide, 2 high and 0.5 deep, set 4 units ahead of the player's
        // start.
        trigger.size = new Vector3(3, 2, 0.5f);
        var screamer = trap.AddComponent<Screamer>();
        screamer.Type = Screamer.EScreamerType.SoundOnly;
        // Ahead at eye height, so that it is in view of a player walking into the trap.
        screamer.Target = Go("TrapTarget", trap, 0, 0.6f, 4);
        // Type and Chance set the trap to play a sound only, with Chance at 100.
        screamer.Chance = 100;
        screamer.CustomAudio = Clip();
    }
}
