/*
 * Plays the Antehall level through the harness and checks the HUD, HP drain, the enemy, scream
 * traps, ghosts, ambient effects, and the win, comic and lose screens. Level loads the scene and
 * lets it settle for 0.2 s. Take simulates clicking a pickup, and Move places a component at
 * height 1.6 on the z axis and runs a frame so triggers and distance checks see the new spot. Many
 * tests fill SaveManager.CollectedItems first because the level, win and lose screens read the
 * collection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PlayTests : GameTest
{
    static PlayerScript Player { get { return Find<PlayerScript>(); } }

    /// <summary>
    /// Expected texts come from TranslationManager, so assertions follow the current language.
    /// </summary>
    static string Tr(string key) { return TranslationManager.Instance.GetTranslation(key); }

    static void Level()
    {
        Load("Antehall Scene");
        Engine.Run(0.2f);
    }

    static void Take<T>() where T : PickableItem { Find<T>().gameObject.SendMessage("OnMouseUpAsButton"); }

    static void Move(Component c, float z)
    {
        c.transform.position = new Vector3(0, 1.6f, z);
        Engine.Frame();
    }

    // A trap built away from the player; Move(trap, 0.7f) puts its trigger on the player, its target in view.
    static Screamer Trap(Screamer.EScreamerType type, System.Action<Screamer> setup = null)
    {
        Screamer s = null;
        Engine.Build(() =>
        {
            s = Scenes.Go("Trap" + type, null, 0, 1.6f, 20).AddComponent<Screamer>();
            s.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            s.Type = type;
            // The trap is its own Target, so Move puts that target in view along with the trigger;
            // setup runs last and may replace any of these values.
            s.Target = s.gameObject;
            s.Chance = 100;
            if (setup != null) setup(s);
        });
        Engine.Frame();
        return s;
    }

    [Fact]
    public void Hud_ShowsHpKeysLocketAndKeyFoundText()
    {
        Level();
        var hud = Find<GameplayHudController>();
        var p = Player;
        Assert.True(hud.CollectionItemFrame.activeSelf);
        Assert.Equal("100/100", Text("Hp"));
        Assert.Equal("0/3", Text("Keys"));
        Assert.Equal("0/1", Text("Locket"));
        p.Hp = 50;
        var before = hud.HpSlider.value;
        Engine.Frame();
        // One frame moves the slider a tenth of the way to the new fraction: from 1 toward 0.5 it
        // reads 0.95.
        Assert.Equal(before + (0.5f - before) * 0.1f, hud.HpSlider.value, 3);
        Engine.Run(1);
        Assert.Equal(0.5f, hud.HpSlider.value, 2);
        // Negative HP is shown as 0; HP then goes back to 50 so the level carries on.
        p.Hp = -3;
        Engine.Frame();
        Assert.Equal("0/100", Text("Hp"));
        p.Hp = 50;

        Take<KeyScript>();
        Engine.Frame();
        Assert.Equal("1/3", Text("Keys"));
        // The key-found message fills the translated format with the count and a leading space.
        Assert.Equal(string.Format(Tr("GUI_FoundKeyCount"), " 1"), Text("KeyFound"));
        Engine.Run(4.5f);
        // The key counter is still shown 4.5 s after the pickup and is hidden by 5.5 s.
        Assert.True(hud.KeyCountGo.activeSelf);
        Engine.Run(1);
        Assert.False(hud.KeyCountGo.activeSelf);

        Take<CollectItemScript>();
        Engine.Frame();
        Assert.Equal("1/1", Text("Locket"));

        var flash = hud.HpYellowTweenAlpha;
        var hp = p.Hp;
        Take<HealScript>();
        Assert.Equal(hp + 25, p.Hp);
        float peak = 0;
        for (var i = 0; i < 180; i++)
        {
            Engine.Frame();
            peak = Mathf.Max(peak, flash.GetComponent<UIWidget>().alpha);
        }
        // Within 180 frames the yellow flash peaks at full alpha, returns to 0 and its tween
        // switches itself off.
        Assert.Equal(1, peak, 2);
        Assert.Equal(0, flash.GetComponent<UIWidget>().alpha, 2);
        Assert.False(flash.enabled);
    }

    [Fact]
    public void Hud_HidesLocketFrameWhenTheLevelHasNoCollectible()
    {
        // With all three collectibles owned, the level spawns none and the HUD hides the frame.
        foreach (var id in new[] { "locket", "doll", "diary" }) SaveManager.CollectedItems[id] = false;
        Level();
        Assert.Null(Find<CollectItemScript>());
        Assert.False(Find<GameplayHudController>().CollectionItemFrame.activeSelf);
    }

    [Fact]
    public void LowHp_PulsesRedWithHeartbeat_UntilDeath()
    {
        Level();
        var hud = Find<GameplayHudController>();
        var heart = hud.GetComponent<AudioSource>();
        // A 1000 s drain interval keeps HP at 20 for the whole check.
        Player.HpConsumeInterval = 1000;
        Player.Hp = 20;
        float peak = 0;
        var beat = false;
        for (var i = 0; i < 600; i++)
        {
            Engine.Frame();
            peak = Mathf.Max(peak, hud.HpRedBack.alpha);
            beat |= heart.isPlaying && heart.clip.name == "HeartBeating";
        }
        Assert.InRange(peak, 0.75f, 0.85f);
        Assert.True(beat);

        // At zero HP the red pulse freezes at its last alpha and the heartbeat stays silent.
        Player.Hp = 0;
        Engine.Run(1);
        var left = hud.HpRedBack.alpha;
        for (var i = 0; i < 180; i++)
        {
            Engine.Frame();
            Assert.False(heart.isPlaying);
            Assert.Equal(left, hud.HpRedBack.alpha);
        }
    }

    [Fact]
    public void HpDrainsOnlyWhilePlaying_ToInsaneLoseScreen()
    {
        Level();
        var p = Player;
        // HP is expected to fall from 3 to 2 over 3 s of play, hold while paused, and reach 0 a
        // second after resuming, opening the lose screen with the insane cause.
        p.HpConsumeInterval = 0.5f;
        p.Hp = 3;
        Engine.Run(3);
        Assert.Equal(2, p.Hp);
        Click("Pause");
        Engine.Run(1);
        Assert.Equal(2, p.Hp);
        Click("Resume");
        Engine.Run(1);
        Assert.Equal(0, p.Hp);
        Assert.True(LoseScreenController.Instance.gameObject.activeInHierarchy);
        Assert.Equal(Tr("LoseScreen_Insane"), Text("Cause"));
    }

    [Fact]
    public void EnemyInView_RaisesNoiseAndTakesHp()
    {
        Level();
        SoundManager.SetVolumeSFX(0.8f);
        var ai = Find<SlenderAI>();
        // Turning 180 degrees faces the enemy. Within 2.5 s the noise overlay is opaque, its
        // volume matches the 0.8 SFX setting, and HP has dropped from 100 to 98.
        Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Run(2.5f);
        Assert.Equal(1, ai.NoiseSprite.color.a, 3);
        Assert.Equal(0.8f, ai.NoiseAS.volume, 3);
        Assert.Equal(98, Player.Hp);
        // Looking away halves overlay alpha and noise volume within a second: 0.5 and 0.4.
        Player.transform.rotation = Quaternion.identity;
        Engine.Run(1);
        Assert.Equal(0.5f, ai.NoiseSprite.color.a, 2);
        Assert.Equal(0.4f, ai.NoiseAS.volume, 2);
    }

    [Fact]
    public void EnemyUnseen_MovesToTheWaypointNearestThePlayer_AndKills()
    {
        Level();
        var ai = Find<SlenderAI>();
        ai.LostSightMoveDelay = 1;
        ai.transform.position = new Vector3(0, 1, -3);
        Engine.Run(1.5f);
        // From z = -3 the enemy stays put; from z = -14 it moves to the waypoint at z = -6, the
        // one nearest the player, without starting a kill.
        Assert.Equal(-3, ai.transform.position.z);
        ai.transform.position = new Vector3(0, 1, -14);
        Engine.Run(1.5f);
        Assert.Equal(-6, ai.transform.position.z);
        Assert.False(ai._killing);

        // With the player at z = -9 facing it, the enemy comes to z = -10 and starts the kill,
        // which ends on the lose screen with the enemy cause.
        Player.transform.position = new Vector3(0, 1.6f, -9);
        Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Run(1.5f);
        Assert.Equal(-10, ai.transform.position.z);
        Assert.True(ai._killing);
        Engine.Run(1);
        Assert.Equal(Tr("LoseScreen_Slender"), Text("Cause"));
    }

    [Fact]
    public void SceneTrap_SoundsOnceWhenThePlayerEntersIt()
    {
        Level();
        var trap = Find<Screamer>();
        var sound = trap.GetComponent<AudioSource>();
        Move(trap, 0.7f);
        Engine.Run(0.1f);
        Assert.True(sound.isPlaying);
        Assert.Same(trap.CustomAudio, sound.clip);
        // Times counts the firings left: this trap fires once, and re-entering after leaving plays
        // nothing.
        Assert.Equal(0, trap.Times);
        Engine.Run(1);
        Move(trap, 20);
        Move(trap, 0.7f);
        Engine.Run(0.1f);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void ScreamerTypes_PushPlayAndRushTheCamera()
    {
        Level();
        var faller = Trap(Screamer.EScreamerType.Faller, s =>
        {
            s.gameObject.AddComponent<Rigidbody>();
            s.Velocity = new Vector3(0, -5, 0);
            s.Times = 2;
        });
        var anim = Trap(Screamer.EScreamerType.Animator, s => s.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Fall", length = 1 });
        Move(faller, 0.7f);
        Move(anim, 0.7f);
        Engine.Run(0.1f);
        var push = faller.GetComponent<Rigidbody>().addedForce;
        // Each firing adds Velocity as force. The delayed second entry (CustomDelay 0.5) brings
        // the total to twice Velocity, and a third entry adds nothing because Times is 0.
        Assert.True(push == faller.Velocity);
        Assert.Equal(1, faller.Times);
        Assert.True(anim.GetComponent<Animation>().isPlaying);

        Move(faller, 20);
        faller.CustomDelay = 0.5f;
        Move(faller, 0.7f);
        Engine.Run(1);
        Assert.Equal(0, faller.Times);
        push = faller.GetComponent<Rigidbody>().addedForce;
        Assert.True(push == faller.Velocity * 2);
        Move(faller, 20);
        Move(faller, 0.7f);
        Engine.Run(0.1f);
        Assert.True(faller.GetComponent<Rigidbody>().addedForce == push);

        // Ghost traps need a head with a particle system, sound and Ghost, plus a body particle
        // system, all under the trap.
        System.Action<Screamer> withHead = s =>
        {
            var head = Scenes.Go("Head", s.gameObject, 0, 0, 1);
            s.HeadRndr = head.AddComponent<ParticleSystem>();
            head.AddComponent<AudioSource>();
            head.AddComponent<Ghost>();
            s.BodyRndr = Scenes.Add<ParticleSystem>("Body", s.gameObject);
        };
        var ghost = Trap(Screamer.EScreamerType.Ghost, withHead);
        // The head stays hidden until the trap fires; a second later it shows, partly transparent,
        // near the camera, and after five more seconds the whole trap is off.
        Assert.False(ghost.HeadRndr.gameObject.activeSelf);
        Move(ghost, 0.7f);
        var sound = ghost.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.clip.name.StartsWith("Trap"));
        Engine.Run(1);
        Assert.True(ghost.HeadRndr.gameObject.activeSelf);
        Assert.InRange(Vector3.Distance(ghost.HeadRndr.transform.position, Camera.main.transform.position), 0.1f, 1.2f);
        Assert.InRange(ghost.HeadRndr.startColor.a, 0.1f, 0.7f);
        Engine.Run(5);
        Assert.False(ghost.gameObject.activeSelf);
        // About three ghost traps in ten switch themselves off at the start.
        Assert.InRange(Enumerable.Range(0, 10).Count(i => !Trap(Screamer.EScreamerType.Ghost, withHead).gameObject.activeSelf), 1, 9);
    }

    [Fact]
    public void Screamer_FiresOnlyWhenItsTargetOrARaycastPointIsInView()
    {
        Level();
        // A target behind the player at z = -2 is out of view, so the trap does not fire and Times
        // stays 1; a drop to 0 means it fired.
        var behind = Trap(Screamer.EScreamerType.SoundOnly, s => s.Target = Scenes.Go("Behind", null, 0, 1.6f, -2));
        Move(behind, 0.7f);
        Engine.Run(0.1f);
        Assert.Equal(1, behind.Times);

        // Raycast points work the same way: one behind keeps the trap quiet, and adding one in
        // front at z = 2 makes it fire on the next entry.
        var points = Trap(Screamer.EScreamerType.SoundOnly, s => s.RaycastPoints.Add(Scenes.Go("Back", null, 0, 1.6f, -2).transform));
        Move(points, 0.7f);
        Engine.Run(0.1f);
        Assert.Equal(1, points.Times);
        Move(points, 20);
        points.RaycastPoints.Add(Scenes.Go("Front", null, 0, 1.6f, 2).transform);
        Move(points, 0.7f);
        Engine.Run(0.1f);
        Assert.Equal(0, points.Times);
    }

    [Fact]
    public void Ghost_FadesAsThePlayerNears()
    {
        Level();
        Ghost ghost = null;
        Engine.Build(() =>
        {
            var go = Scenes.Go("Ghost", null, 0, 1.6f, 4.5f);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<AudioSource>();
            go.AddComponent<ParticleSystem>();
            ghost = go.AddComponent<Ghost>();
            ghost.Heads = new[] { new Material() };
            // Alpha follows the distance between MinDistance 1 and MaxDistance 5: 19.25 / 24
            // (about 0.80) where built and 1/3 at z = 3; at z = 1 the ghost is gone within four
            // seconds.
            ghost.MinDistance = 1;
            ghost.MaxDistance = 5;
        });
        Engine.Run(0.2f);
        var ps = ghost.GetComponent<ParticleSystem>();
        Assert.Equal(19.25f / 24, ps.startColor.a, 2);
        Move(ghost, 3);
        Engine.Run(0.2f);
        Assert.Equal(1 / 3f, ps.startColor.a, 2);
        Move(ghost, 1);
        Engine.Run(4);
        Assert.False(ghost.gameObject.activeSelf);
    }

    [Fact]
    public void ParticlesAndBackgroundSound_FollowThePlayersDistance()
    {
        Level();
        ParticleSystem ps = null;
        BackgroundSound bg = null;
        Engine.Build(() =>
        {
            ps = Scenes.Add<ParticleSystem>("Particles", null);
            // Emission is expected on at z = 3 and off at z = 5.
            ps.gameObject.AddComponent<ParticlesSlender>();
            ps.enableEmission = false;
            bg = Scenes.Add<BackgroundSound>("Wind", null);
            bg.StartDelay = bg.RandomPause = false;
            // With no start delay and no random pause, the wind waits the one-second Pause before
            // playing. Beyond its 3-unit maxDistance it stops, and it resumes back in range.
            bg.Pause = 1;
            var source = bg.GetComponent<AudioSource>();
            source.maxDistance = 3;
            source.clip = new AudioClip("Wind", 5);
        });
        Move(ps, 3);
        Move(bg, 2);
        var wind = bg.GetComponent<AudioSource>();
        Assert.True(ps.enableEmission);
        Move(ps, 5);
        Assert.False(ps.enableEmission);

        Engine.Run(0.5f);
        Assert.False(wind.isPlaying);
        Engine.Run(1);
        Assert.True(wind.isPlaying);
        Move(bg, 10);
        Assert.False(wind.isPlaying);
        Move(bg, 2);
        Assert.True(wind.isPlaying);
    }

    [Fact]
    public void Faller_HitSoundOnlyOnStaticObjects_AfterTheFirstSecond()
    {
        Load("Antehall Scene");
        var floor = Scenes.Go("Floor");
        // Only hits on static objects make a sound, and only after the first second, so the box
        // stays silent.
        floor.isStatic = true;
        var box = Scenes.Go("Box");
        Faller faller = null;
        Engine.Build(() => faller = Scenes.Add<Faller>("Falling", null));
        faller.HitSound = Scenes.Clip();
        Engine.Frame();
        var sound = faller.GetComponent<AudioSource>();
        faller.gameObject.SendMessage("OnCollisionEnter", new Collision(floor));
        Assert.False(sound.isPlaying);
        Engine.Run(1);
        faller.gameObject.SendMessage("OnCollisionEnter", new Collision(box));
        Assert.False(sound.isPlaying);
        faller.gameObject.SendMessage("OnCollisionEnter", new Collision(floor));
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void BloodRotator_TurnsEveryParticleForward()
    {
        Load("Antehall Scene");
        ParticleSystem ps = null;
        Engine.Build(() =>
        {
            ps = Scenes.Add<ParticleSystem>("Blood", null);
            ps.gameObject.AddComponent<BloodRotator>();
        });
        // Three zeroed particles are set, and after one frame each has Vector3.forward as its
        // rotation axis.
        ps.SetParticles(new ParticleSystem.Particle[3], 3);
        Engine.Frame();
        var read = new ParticleSystem.Particle[8];
        Assert.Equal(3, ps.GetParticles(read));
        Assert.All(read.Take(3), p => Assert.True(p.axisOfRotation == Vector3.forward));
    }

    [Fact]
    public void LastKey_WinsToTheWinScreen_WithTheItemSaved()
    {
        Level();
        Take<CollectItemScript>();
        var id = Player.GetCollectItem.ItemId;
        // Taking every key wins at once: movement stops and the item is saved before the win
        // screen appears 1.5 s later with the item's catalogue sprite.
        foreach (var key in Object.FindObjectsOfType<KeyScript>()) key.gameObject.SendMessage("OnMouseUpAsButton");
        var win = WinScreenController.Instance;
        Assert.True(win.CollectionItemIconGo.activeSelf);
        Assert.False(Player.GetComponent<PlayerMovementController>().enabled);
        Assert.True(SaveManager.CollectedItems.ContainsKey(id));
        Engine.Run(1.5f);
        Assert.True(win.gameObject.activeInHierarchy);
        Assert.Equal(Tr("WinScreen_GotItem"), Text("ItemText"));
        Assert.True(win.IconUiSprite.gameObject.activeSelf);
        Assert.False(win.CollectionItemIconGo.activeSelf);
        Assert.False(win.WhiteShieldGo.activeSelf);
        Assert.Equal(CollectionManagerBase.Items.First(i => i.ItemId == id).Sprite, win.IconUiSprite.spriteName);
    }

    [Fact]
    public void Win_SaysNoItemFound_OrThatTheCollectionIsComplete()
    {
        Level();
        // A win without a collectible saves nothing and says no item was found.
        Player.Win();
        Engine.Run(1);
        Assert.Equal(Tr("WinScreen_NoItemFound"), Text("ItemText"));
        Assert.Empty(SaveManager.CollectedItems);
        // The old label is kept to show that the reload gets a new screen and leaves the earlier
        // text alone.
        var oldLabel = WinScreenController.Instance.ItemDescriptionLabel;

        // With doll and diary owned, the level's remaining item completes the set of three.
        SaveManager.CollectedItems["doll"] = SaveManager.CollectedItems["diary"] = false;
        Level();
        Take<CollectItemScript>();
        Player.Win();
        Engine.Run(1.5f);
        Assert.Equal(3, SaveManager.CollectedItems.Count);
        Assert.Equal(Tr("WinScreen_AllItemsCollected"), Text("ItemText"));
        Assert.Equal(Tr("WinScreen_NoItemFound"), oldLabel.text);
    }

    static WinComicsControl Panel(string name, GameObject parent)
    {
        var go = Scenes.Go(name, parent);
        go.AddComponent<Animator>();
        return go.AddComponent<WinComicsControl>();
    }

    [Fact]
    public void WinComic_PlaysPanelByPanel_ThenTheWinScreen()
    {
        Level();
        Take<CollectItemScript>();
        GameObject comics = null;
        WinComicsControl first = null, last = null;
        Engine.Build(() =>
        {
            comics = MainMenuControl.Instance.WinComicsGo = Scenes.Go("WinComics", MainMenuControl.Instance.gameObject);
            first = Panel("Panel1", comics);
            last = first.Next = Panel("Panel2", comics);
            comics.SetActive(false);
        });
        Player.Win();
        Engine.Run(1);
        Assert.True(comics.activeInHierarchy);
        Assert.False(WinScreenController.Instance.gameObject.activeInHierarchy);
        // PlayNextFkn sets the Go flag on the Next panel's Animator. The item is saved only after
        // the last panel, when the comic closes and the win screen opens.
        first.PlayNextFkn();
        Assert.True(last.GetComponent<Animator>().bools["Go"]);
        Assert.Empty(SaveManager.CollectedItems);
        last.PlayNextFkn();
        Engine.Run(1);
        Assert.False(comics.activeInHierarchy);
        Assert.True(WinScreenController.Instance.gameObject.activeInHierarchy);
        Assert.Single(SaveManager.CollectedItems);
    }

    [Fact]
    public void Lose_OffersTheFoundItem_PurchaseDeclinedThenApproved()
    {
        Debug.isDebugBuild = false;
        Level();
        Take<CollectItemScript>();
        var id = Player.GetCollectItem.ItemId;
        Player.Lose(CauseOfDeath.Insane);
        Engine.Run(1);
        Assert.Equal(Tr("LoseScreen_Insane"), Text("Cause"));
        Assert.Equal(Tr("LoseScreen_SaveItem"), Text("ItemText"));
        Assert.Null(Button("DebugSave"));

        var wait = LoseScreenController.Instance.PleaseWaitMessageGo;
        // Save shows the wait message. The declined purchase hides it within 0.1 s, saves nothing
        // and leaves the button.
        Button("Save").Click();
        Assert.True(wait.activeSelf);
        Engine.Run(0.1f);
        Assert.False(wait.activeSelf);
        Assert.Empty(SaveManager.CollectedItems);
        Assert.NotNull(Button("Save"));

        // An approved purchase saves during the click, removes the button and says the item is
        // already owned.
        UnityPurchasing.ApproveNextPurchaseInTest();
        Click("Save");
        Assert.False(wait.activeSelf);
        Assert.True(SaveManager.CollectedItems.ContainsKey(id));
        Assert.Null(Button("Save"));
        Assert.Equal(Tr("LoseScreen_AlreadyHaveItem"), Text("ItemText"));
    }

    [Fact]
    public void LoseScreen_SaveButtonByItem_NoneUnknownOwnedUnowned()
    {
        // The flag is cleared right after the screen opens; the later checks go through SetParams.
        Debug.isDebugBuild = true;
        Level();
        Player.Lose(CauseOfDeath.Slender);
        Engine.Run(1);
        Assert.NotNull(Button("DebugSave"));
        Debug.isDebugBuild = false;
        var lose = LoseScreenController.Instance;
        var sprite = lose.SaveButton.GetComponent<UISprite>();
        // Without an item the Save button is gone, its sprite is grey and the text says no item
        // was found; an id not in the catalogue is handled the same way.
        Assert.Null(Button("Save"));
        Assert.True(sprite.color == Color.gray);
        Assert.Equal(Tr("LoseScreen_NoItemFound"), Text("ItemText"));

        var item = Find<CollectItemScript>();
        item.ItemId = "unknown";
        lose.SetParams(item, CauseOfDeath.Slender, false);
        Assert.Null(Button("Save"));
        Assert.Equal(Tr("LoseScreen_NoItemFound"), Text("ItemText"));

        // A known item that is not owned gets a white Save button and the save offer; once owned,
        // the button turns grey again.
        item.ItemId = "doll";
        lose.SetParams(item, CauseOfDeath.Slender, false);
        Assert.NotNull(Button("Save"));
        Assert.True(sprite.color == Color.white);
        Assert.Equal(Tr("LoseScreen_SaveItem"), Text("ItemText"));

        SaveManager.CollectedItems["doll"] = false;
        lose.SetParams(item, CauseOfDeath.Slender, false);
        Assert.Null(Button("Save"));
        Assert.True(sprite.color == Color.gray);
        Assert.Equal(Tr("LoseScreen_AlreadyHaveItem"), Text("ItemText"));

        SaveManager.CollectedItems["locket"] = SaveManager.CollectedItems["diary"] = false;
        // A null item with every collectible owned reports the full collection, and cause 9 falls
        // back to the default death text.
        lose.SetParams(null, (CauseOfDeath)9, false);
        Assert.Equal(Tr("LoseScreen_AllItemsCollected"), Text("ItemText"));
        Assert.Equal(Tr("LoseScreen_DefaultDeathText"), Text("Cause"));
    }
}
