/*
 * Drives the game's scenes frame by frame through the engine and checks whole behaviours end to
 * end. These cover the menu-to-level path through the loading screen, the level menu and restart,
 * comic narration and skipping, the tutorial's states and clips, level generation and door
 * cutting, touch walking and looking, item pickup, and pause. The helpers at the top advance
 * frames until a condition holds, press Escape for a second, build and lift synthetic touches, and
 * make numbered clips. Every test starts from GameTest's reset engine, so the statics each one
 * changes do not leak into the next.
 */
using System.Collections.Generic;
using System.Linq;
using Slender;
using Slender.LevelGenerator;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// The language is captured when the test is built, so Dispose can restore it after tests
    /// overwrite the shared static Application.systemLanguage.
    /// </summary>
    readonly SystemLanguage language = Application.systemLanguage;

    public override void Dispose()
    {
        Application.systemLanguage = language;
        base.Dispose();
    }

    /// <summary>
    /// Runs at most 600 frames, stopping as soon as done holds, then asserts it. A condition that
    /// is never met fails the test instead of hanging it.
    /// </summary>
    static void RunUntil(System.Func<bool> done)
    {
        for (var i = 0; i < 600 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    /// <summary>
    /// The key counts as down for a single frame only, so the first frame of the one-second run
    /// sees it and the rest lets the resulting transitions finish.
    /// </summary>
    static void Escape()
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Run(1);
    }

    static Touch Finger(int id, float x, float y, TouchPhase phase = TouchPhase.Moved)
    {
        return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
    }

    /// <summary>
    /// Projects the item's world position to screen pixels with the main camera and puts one finger
    /// down there for a frame. It then clears all touches for the following frame, so the press
    /// ends.
    /// </summary>
    static void Tap(Component item)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(item.transform.position);
        Input.SetTouches(Finger(1, point.x, point.y, TouchPhase.Began));
        Engine.Frame();
        Input.SetTouches();
        Engine.Frame();
    }

    /// <summary>
    /// Builds 26 one-second clips named Clip0 to Clip25, so a test can check by reference which
    /// index the tutorial picks.
    /// </summary>
    static List<AudioClip> Clips() { return Enumerable.Range(0, 26).Select(i => new AudioClip("Clip" + i, 1)).ToList(); }

    [Fact]
    public void LevelButtonFlashesWhiteThenLoadsTheLevelThroughTheLoadingScreen()
    {
        // Level is cleared first so the later assertion proves that the button set it.
        LevelLoader.Level = null;
        SaveManager.VolumeSfx = 1;
        Load("MainMenu");
        Click("Play");
        var level = Find<LvlButtonScript>();
        SoundManager.Mute(true);
        Button("Antehall").Click();
        Engine.Frame();
        Assert.True(level.WhiteScreen.activeSelf);
        Assert.Equal("button", MainMenuControl.Instance.AS.clip.name);
        Assert.True(MainMenuControl.Instance.AS.volume > 0);
        // After 0.15 s the white flash is over, and the game passes through LoadScene, whose hint
        // is filled and error-free, before the level itself becomes active.
        Engine.Run(0.15f);
        Assert.False(level.WhiteScreen.activeSelf);
        RunUntil(() => Application.loadedLevelName == "LoadScene");
        Assert.Equal("Antehall Scene", LevelLoader.Level);
        Engine.Frame();
        Assert.False(string.IsNullOrEmpty(Text("Hint")));
        Assert.DoesNotContain("Err:", Text("Hint"));
        RunUntil(() => Application.loadedLevelName == "Antehall Scene");
    }

    [Fact]
    public void LevelMenuLeavesAfterItsBlackScreenAndRestartReloadsTheLevel()
    {
        // The scene holds only a LoadLvl aimed at the level, and the next frame makes that level
        // active.
        Engine.Build(() => Scenes.Add<LoadLvl>("Loader").LvlName = "Antehall Scene");
        Engine.Frame();
        Assert.Equal("Antehall Scene", Application.loadedLevelName);
        Engine.Frame();
        Escape();
        var load = Button("Menu").GetComponent<SceneLoad>();
        // A 0.5 s delay and a one-second Fade clip make the leave measurable: after 0.9 s the
        // level is still active, and it only later switches to LoadScene.
        load.Delay = 0.5f;
        load.UseBlackScreen = true;
        load.BlackScreen = load.gameObject.AddComponent<Animation>();
        load.BlackScreen.clip = new AnimationClip { name = "Fade", length = 1 };
        Analytics.Events.Clear();
        Button("Menu").Click();
        // The click records exactly one Leave analytics event, naming the scene being left, and
        // starts the fade at speed -1, so it plays in reverse.
        Assert.Equal("Antehall Scene", Assert.Single(Analytics.Events, e => e.Key == "Leave").Value["scene"]);
        Assert.Equal(-1, load.BlackScreen["Fade"].speed);
        Engine.Run(0.9f);
        Assert.Equal("Antehall Scene", Application.loadedLevelName);
        RunUntil(() => Application.loadedLevelName != "Antehall Scene");
        Assert.Equal("LoadScene", Application.loadedLevelName);
        Assert.Equal("MainMenu", LevelLoader.Level);

        Load("Antehall Scene");
        Escape();
        // Restart reaches LoadScene within one frame, with the same level set as the next one.
        Button("Restart").Click();
        Engine.Frame();
        Assert.Equal("LoadScene", Application.loadedLevelName);
        Assert.Equal("Antehall Scene", LevelLoader.Level);
    }

    [Fact]
    public void ComicShowsPanelsInTurnNarratesAndSkipsToTheLoadedMenu()
    {
        Application.systemLanguage = SystemLanguage.English;
        Load("Comics");
        var comics = Find<ComicsController>();
        Assert.True(comics.Loading.activeSelf);
        Assert.False(comics.Skip.activeSelf);
        Engine.Frame();
        Assert.True(comics.Skip.activeSelf);
        Assert.False(comics.Loading.activeSelf);
        var first = comics.Screens[0].GetComponent<UISprite>();
        var second = comics.Screens[1].GetComponent<UISprite>();
        // Next starts a crossfade. At 1.25 s the first panel is fully transparent and the second
        // is mid-fade. At 1.75 s the second is opaque but its red channel is still between 0.55
        // and 0.95, and it reaches 1 by 3.25 s.
        Button("Next").Click();
        Engine.Run(1.25f);
        Assert.Equal(0, first.alpha);
        Assert.InRange(second.alpha, 0.1f, 0.9f);
        Engine.Run(0.5f);
        Assert.Equal(1, second.alpha);
        Assert.InRange(second.color.r, 0.55f, 0.95f);
        Engine.Run(1.5f);
        Assert.Equal(1, second.color.r);
        Assert.Equal("Comics1Eng", comics.Screens[0].AS.clip.name);
        Assert.Equal("Comics", Application.loadedLevelName);
        // Click also runs one second, and by then the main menu is the active scene.
        Click("Skip");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void UnfinishedTutorialComicNarratesInRussianAndItsDurationOpensTheLevelLoader()
    {
        SaveManager.TutorialCompleted = false;
        LevelLoader.Level = null;
        Application.systemLanguage = SystemLanguage.Russian;
        Load("Comics");
        var comics = Find<ComicsController>();
        // With Duration cut to 3.5 s, the loader's target is already the first level at 3.2 s
        // while the comic is still showing. The scene then moves on to LoadScene.
        comics.Duration = 3.5f;
        Engine.Run(3.2f);
        Assert.Equal("Comics1Rus", comics.Screens[0].AS.clip.name);
        Assert.Equal("Antehall Scene", LevelLoader.Level);
        Assert.Equal("Comics", Application.loadedLevelName);
        RunUntil(() => Application.loadedLevelName != "Comics");
        Assert.Equal("LoadScene", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialPausesTheLevelShowsEachStateWithItsClipAndHandsBackTheHud()
    {
        SaveManager.TutorialCompleted = false;
        Application.systemLanguage = SystemLanguage.English;
        var clips = Clips();
        // Engine.Load without a frame lets the clips be swapped in before the tutorial's first
        // frame uses them.
        Engine.Load("Antehall Scene");
        var tutorial = Find<TutorialController>();
        tutorial.AC = clips;
        Engine.Frame();
        var move = Find<PlayerMovementController>();
        var parts = new[] { tutorial.HpPanel, tutorial.KeyFrame, tutorial.LocketFrame, tutorial.PauseButton };
        Assert.True(Find<LvlMainScript>().Paused);
        Assert.False(move.enabled);
        Assert.All(parts, p => Assert.False(p.activeSelf));
        Assert.True(tutorial.StartScreen.activeSelf);
        Assert.False(tutorial.AS.isPlaying);
        // No clip plays at first. After about 1.1 s the English start screen plays clip 13 at the
        // SFX volume, and each Next advances one state and one clip. Twelve presses reach
        // EndScreen3 with clip 25, the last.
        Engine.Run(1.1f);
        Assert.Same(clips[13], tutorial.AS.clip);
        Assert.True(tutorial.AS.isPlaying);
        Assert.Equal(SoundManager.GetVolumeSFX(), tutorial.AS.volume);
        Click("Next");
        Assert.True(tutorial.StartScreen1.activeSelf);
        Assert.False(tutorial.StartScreen.activeSelf);
        Assert.Same(clips[14], tutorial.AS.clip);
        for (var i = 0; i < 11; i++) Click("Next");
        Assert.True(tutorial.EndScreen3.activeSelf);
        Assert.Same(clips[25], tutorial.AS.clip);
        // The tutorial is marked completed as soon as its last state shows, before the final Next
        // closes it.
        Assert.True(SaveManager.TutorialCompleted);
        Click("Next");
        Assert.False(tutorial.TutorialContainer.activeSelf);
        Assert.All(parts, p => Assert.True(p.activeSelf));
        Assert.False(Find<LvlMainScript>().Paused);
        Assert.True(move.enabled);
        // After 40 s of play, the player's second source has played a clip whose name starts with
        // GGEng.
        Engine.Run(40);
        Assert.StartsWith("GGEng", Find<PlayerScript>().AS2.clip.name);
        // One low-HP flash: a heartbeat about every 1.9 s at 20 Hp, not two.
        Find<PlayerScript>().Hp = 20;
        // Four to six beats in 10 s fits a period of about 1.9 s (10 / 1.9 ≈ 5), whereas a doubled
        // flash would give about ten.
        Assert.InRange(Heartbeats(10), 4, 6);
    }

    [Fact]
    public void ResetTutorialInSettingsStartsItAgainInTheLevelInRussian()
    {
        Application.systemLanguage = SystemLanguage.English;
        Load("MainMenu");
        // Settings shows the completed text. ResetTutorial clears the flag, switches the text, and
        // then stops being clickable.
        Click("Settings");
        Assert.Equal(TranslationManager.Instance.GetTranslation("MainMenu_TutComp"), Text("TutorialState"));
        Click("ResetTutorial");
        Assert.False(SaveManager.TutorialCompleted);
        Assert.Equal(TranslationManager.Instance.GetTranslation("MainMenu_TutUnComp"), Text("TutorialState"));
        Assert.Null(Button("ResetTutorial"));

        // In Russian the first Next reaches StartScreen1 with clip 1, while the English run gets
        // clip 14, 13 indices later.
        Application.systemLanguage = SystemLanguage.Russian;
        var clips = Clips();
        Engine.Load("Antehall Scene");
        var tutorial = Find<TutorialController>();
        tutorial.AC = clips;
        Engine.Frame();
        Click("Next");
        Assert.True(tutorial.StartScreen1.activeSelf);
        Assert.Same(clips[1], tutorial.AS.clip);
    }

    [Fact]
    public void LevelGenerationCutsLinksSetsTheDoorAndPlacesKeyCountKeysAHealAndAnUnownedItem()
    {
        Engine.Load("Antehall Scene");
        // Entries with the value false still count as owned: the placed collectible must not be
        // one of them.
        var owned = CollectionManagerBase.Items.Take(2).Select(i => i.ItemId).ToList();
        foreach (var id in owned) SaveManager.CollectedItems[id] = false;
        var items = Find<ItemManager>();
        var door = Find<RandomDoorController>();
        var raised = false;
        items.OnGeneratedAll += () => raised = true;
        Engine.Frame();
        // After generation every node keeps exactly two links. A door is shown, along with its
        // first cut waypoint, only when it is not Linked.
        Assert.All(Object.FindObjectsOfType<GraphNode>(), n => Assert.Equal(2, n.LinkedNodes.Count));
        Assert.Equal(!door.Linked, door.gameObject.activeSelf);
        Assert.Equal(!door.Linked, door.CuttedWaypoints[0].gameObject.activeSelf);
        // The pathfinder is scanned once, after the graph changes.
        Assert.Equal(1, AstarPath.active.scans);
        Assert.Equal(3, Object.FindObjectsOfType<KeyScript>().Length);
        Assert.Single(Object.FindObjectsOfType<HealScript>());
        Assert.DoesNotContain(Assert.Single(Object.FindObjectsOfType<CollectItemScript>()).ItemId, owned);
        Assert.True(raised);
    }

    [Fact]
    public void GraphDropsOnlyLinksOfWellLinkedNodesThatKeepItWholeAndDoorsCutWhatTheyGuard()
    {
        GraphNode[] n = null;
        RandomDoorController open = null, shut = null;
        WayPoint kept = null, cut = null;
        ItemPoint point = null;
        Engine.Build(() =>
        {
            Scenes.Add<AstarPath>("Pathfinder");
            Scenes.Add<ItemManager>("Items");
            Scenes.Add<GraphNodeManager>("Graph");
            n = Enumerable.Range(0, 7).Select(i => Scenes.Add<GraphNode>("Node" + i)).ToArray();
            // 0-1 may go (0 and 1 also meet through 2 and 3); 1-4 is a bridge; 2, 3, 5, 6 keep two links.
            foreach (var (a, b) in new[] { (0, 1), (0, 2), (0, 3), (1, 2), (1, 3), (1, 4), (4, 5), (4, 6), (5, 6) })
                n[a].AddLink(n[b]);
            open = Scenes.Add<RandomDoorController>("OpenDoor");
            open.Bind(n[0], n[1]);
            open.CuttedWaypoints = new[] { kept = Scenes.Add<WayPoint>("Kept") };
            shut = Scenes.Add<RandomDoorController>("ShutDoor");
            shut.Bind(n[1], n[4]);
            shut.CuttedWaypoints = new[] { cut = Scenes.Add<WayPoint>("Cut") };
            shut.CuttedItemPoints = new[] { point = Scenes.Add<ItemPoint>("Point") };
        });
        var manager = Find<ItemManager>();
        // The door's item point starts in KPoints and is dropped once the shut door cuts it.
        Assert.Contains(point, manager.KPoints);
        Engine.Frame();
        // Only link 0-1 goes. Node 0 drops from 3 links to 2 and node 1 from 4 to 3. Node 4 keeps
        // 3 because 1-4 is a bridge, and the rest stay at 2.
        Assert.Equal(new[] { 2, 3, 2, 2, 3, 2, 2 }, n.Select(x => x.LinkedNodes.Count));
        Assert.False(open.Linked);
        Assert.True(open.gameObject.activeSelf && kept.gameObject.activeSelf);
        Assert.True(shut.Linked);
        Assert.False(shut.gameObject.activeSelf || cut.gameObject.activeSelf || point.gameObject.activeSelf);
        Assert.DoesNotContain(point, manager.KPoints);
        Assert.Equal(1, AstarPath.active.scans);
    }

    [Fact]
    public void ItemsKeepTheirRangeApartAndNoCollectibleIsPlacedWhenAllAreOwned()
    {
        Engine.Load("Antehall Scene");
        foreach (var item in CollectionManagerBase.Items) SaveManager.CollectedItems[item.ItemId] = false;
        // Keys must lie at least 1.2 apart, so only two or three may fit. The heal must not share
        // a key's position.
        Find<ItemManager>().KeyRange = 1.2f;
        Engine.Frame();
        var keys = Object.FindObjectsOfType<KeyScript>().Select(k => k.transform.position).ToList();
        Assert.InRange(keys.Count, 2, 3);
        for (var i = 0; i < keys.Count; i++)
            for (var j = i + 1; j < keys.Count; j++)
                Assert.True(Vector3.Distance(keys[i], keys[j]) >= 1.2f);
        Assert.DoesNotContain(Find<HealScript>().transform.position, keys);
        // Every item is owned, so no collectible is placed.
        Assert.Empty(Object.FindObjectsOfType<CollectItemScript>());
    }

    [Fact]
    public void FingersPickWalkRunTurnWithinViewAngleAndBobWithAlternatingSteps()
    {
        Engine.Load("Antehall Scene");
        var player = Find<PlayerScript>();
        var move = Find<PlayerMovementController>();
        // A ViewAngle of 40 bounds the camera pitch, so looking far down or up settles at 40 or
        // 320 degrees.
        move.ViewAngle = 40;
        player.LeftStep = new[] { new AudioClip("Left", 0.1f), new AudioClip("Left2", 0.1f) };
        player.RightStep = new[] { new AudioClip("Right", 0.1f), new AudioClip("Right2", 0.1f) };
        Engine.Run(0.1f);
        move.Sensitivity = 1;
        Tap(Find<KeyScript>());
        Assert.Equal(1, player.Keys);

        var steps = new List<string>();
        var bob = 0f;
        // Runs frames for the given game time, noting each step clip as it starts and the largest
        // vertical camera offset, which is the bob.
        void Hold(float seconds)
        {
            for (var end = Time.time + seconds; Time.time < end;)
            {
                var was = player.AS.isPlaying;
                Engine.Frame();
                if (player.AS.isPlaying && !was) steps.Add(player.AS.clip.name);
                bob = Mathf.Max(bob, Mathf.Abs(move.PlayerCam.localPosition.y));
            }
        }
        var x = player.transform.position.x;
        // Finger 1 goes down at (200, 200), then is held 100 px to the right. Walking moves the
        // player 1.7 to 1.95 along x in one second, and running moves 3.5 to 3.8.
        Input.SetTouches(Finger(1, 200, 200, TouchPhase.Began));
        Engine.Frame();
        Input.SetTouches(Finger(1, 300, 200));
        Hold(1);
        Assert.InRange(player.transform.position.x - x, 1.7f, 1.95f);
        move.Run(true);
        x = player.transform.position.x;
        Hold(1);
        Assert.InRange(player.transform.position.x - x, 3.5f, 3.8f);
        Assert.InRange(bob, 0.005f, 0.02f);
        Assert.True(steps.Count >= 4);
        // Steps begin on the right foot and then alternate, so no two neighbours share a first
        // letter.
        Assert.StartsWith("Right", steps[0]);
        for (var i = 1; i < steps.Count; i++) Assert.NotEqual(steps[i - 1][0], steps[i][0]);
        // Either array's last clip is chosen too.
        Assert.Contains(steps, s => s.EndsWith("2"));

        // Finger 2 goes down at (900, 360) and is held at (950, 260). This turns the player 20 to
        // 35 degrees and pins the pitch at 40. Held at 460 instead, the pitch pins at 320.
        Input.SetTouches(Finger(2, 900, 360, TouchPhase.Began));
        Engine.Frame();
        Input.SetTouches(Finger(2, 950, 260));
        Engine.Run(0.1f);
        Assert.Equal(40, move.PlayerCam.localRotation.eulerAngles.x, 1);
        Assert.InRange(player.transform.eulerAngles.y, 20, 35);
        Input.SetTouches(Finger(2, 950, 460));
        Engine.Run(0.1f);
        Assert.Equal(320, move.PlayerCam.localRotation.eulerAngles.x, 1);
        Input.SetTouches();
    }

    [Fact]
    public void PickingKeysHealAndLocketInRangeCountsFliesToTheHudAndWins()
    {
        Load("Antehall Scene");
        Engine.Frame();
        var player = Find<PlayerScript>();
        var hud = Find<GameplayHudController>();
        var keys = Object.FindObjectsOfType<KeyScript>();
        // The key within reach shows its hand. Picking it hides the hand, disables its collider
        // and starts the fly-to-HUD animation.
        Assert.True(keys[0].Hand.gameObject.activeSelf);
        keys[0].OnMouseUpAsButton();
        Assert.Equal(1, player.Keys);
        Engine.Frame();
        Assert.False(keys[0].GetComponent<BoxCollider>().enabled || keys[0].Hand.gameObject.activeSelf);
        Assert.True(hud.KeyPickupAnimationTrf.gameObject.activeSelf);
        // Healing from 90 gives 100.
        player.Hp = 90;
        Find<HealScript>().OnMouseUpAsButton();
        Assert.Equal(100, player.Hp);
        Assert.True(hud.HpYellowTweenAlpha.enabled);
        var locket = Find<CollectItemScript>();
        locket.OnMouseUpAsButton();
        Assert.Same(locket, player.GetCollectItem);
        Assert.True(hud.CollectionItemPickupAnimationTrf.gameObject.activeSelf);
        Engine.Run(1);
        Assert.True(hud.KeyIcon.activeSelf && hud.CollectionItemIcon.activeSelf);
        Assert.False(MainMenuControl.Instance.WinScreenGo.activeSelf);
        // The remaining two keys make three, and a second later the win screen shows.
        keys[1].OnMouseUpAsButton();
        keys[2].OnMouseUpAsButton();
        Engine.Run(1);
        Assert.True(MainMenuControl.Instance.WinScreenGo.activeSelf);
    }

    [Fact]
    public void NothingIsPickedOutOfRangeOrWhilePaused()
    {
        Load("Antehall Scene");
        Engine.Frame();
        var player = Find<PlayerScript>();
        var key = Find<KeyScript>();
        // Three units back the key is out of reach: its hand hides, and none of the three pickups
        // changes anything.
        player.transform.position = new Vector3(0, 1.6f, -3);
        player.Hp = 50;
        Engine.Frame();
        Assert.False(key.Hand.gameObject.activeSelf);
        key.OnMouseUpAsButton();
        Find<HealScript>().OnMouseUpAsButton();
        Find<CollectItemScript>().OnMouseUpAsButton();
        Assert.Equal(0, player.Keys);
        Assert.Equal(50, player.Hp);
        Assert.Null(player.GetCollectItem);
        Assert.True(key.GetComponent<BoxCollider>().enabled);

        player.transform.position = new Vector3(0, 1.6f, 0);
        Engine.Frame();
        Assert.True(key.Hand.gameObject.activeSelf);
        // While the game is paused, neither a tap nor a direct call picks up the key.
        Click("Pause");
        Tap(key);
        Assert.Equal(0, player.Keys);
        key.OnMouseUpAsButton();
        Assert.True(key.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void LevelStartDrainsHpAndFlashesAndPauseOrEscapeTogglesThePauseScreen()
    {
        SaveManager.VolumeSfx = 1;
        Engine.Load("Antehall Scene");
        var player = Find<PlayerScript>();
        // At 20 Hp the red flash starts at once, and by 3.2 s one point has drained, leaving 19.
        player.Hp = 20;
        Engine.Frame();
        Engine.Run(0.2f);
        Assert.True(Find<GameplayHudController>().HpRedBack.color.a > 0);
        Engine.Run(3);
        Assert.Equal(19, player.Hp);

        var ms = Find<LvlMainScript>();
        var move = Find<PlayerMovementController>();
        var menu = MainMenuControl.Instance;
        Click("Pause");
        Assert.True(ms.Paused && menu.MainScreenGo.activeSelf);
        Assert.False(move.enabled);
        Assert.Equal("button", menu.AS.clip.name);
        Assert.Equal(0, menu.AS.volume);
        Click("Resume");
        Assert.False(ms.Paused);
        Assert.True(move.enabled && menu.GuiGo.activeSelf);
        Assert.True(menu.AS.volume > 0);
        Assert.NotEqual(0, Heartbeats(3));

        Escape();
        Assert.True(ms.Paused && menu.MainScreenGo.activeSelf && !menu.GuiGo.activeSelf);
        Escape();
        Assert.True(!ms.Paused && menu.GuiGo.activeSelf);
        Assert.NotEqual(0, Heartbeats(3));
        Escape();
        Click("Settings");
        Assert.True(menu.SettingsGo.activeSelf);
        // Escape from Settings returns to the pause screen, and the slider shows 1 again, the
        // value set at the start, rather than the 0.1 just set.
        ms.VolumeSliderSFX.value = 0.1f;
        Escape();
        Assert.Equal(1, ms.VolumeSliderSFX.value);
        Assert.True(ms.Paused && menu.MainScreenGo.activeSelf);
    }
}
