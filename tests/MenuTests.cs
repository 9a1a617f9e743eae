/*
 * Drives the menu side of the game through the GameTest harness: the save file, settings sliders,
 * screen changes with fades, the collection grid, translations, links, analytics, the network
 * request helper, the logger and path length. Tests share static game state such as SaveManager
 * values and Application settings, so Dispose restores the platform, system language and
 * Debug.Output that single tests change. Rerun shows what a later run would load from disk. Serve
 * and Until let the network tests answer from a local HTTP server and pump frames while they wait
 * for callbacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assets.Scripts.Base.Network;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using Debug = UnityEngine.Debug;

public class MenuTests : GameTest
{
    static string SaveFile => Path.Combine(Application.persistentDataPath, "save.dat");

    // A later run of the game: SaveManager's first use in a fresh load of the game's assembly
    // (re-invoking the type initializer does nothing on this runtime).
    static Func<string, object> Rerun()
    {
        // The context is collectible (second argument true) and each call builds a new one, so
        // every Rerun starts from SaveManager's static initializer and reads whatever the save
        // file holds at that moment.
        var game = new AssemblyLoadContext("run", true).LoadFromAssemblyPath(typeof(SaveManager).Assembly.Location);
        // A misspelled property name gives a null PropertyInfo, so the lookup throws.
        return name => game.GetType("SaveManager").GetProperty(name).GetValue(null);
    }

    static void Escape()
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Run(1.2f);
    }

    /// <summary>
    /// The source is picked by its game object's name; First throws if the loaded scene has none.
    /// </summary>
    static AudioSource Music() { return UnityEngine.Object.FindObjectsOfType<AudioSource>().First(a => a.name == "SoundManager"); }

    /// <summary>
    /// Only logging after the call is captured; Dispose puts back the writer kept in the output
    /// field.
    /// </summary>
    static StringWriter Log() { var log = new StringWriter(); Debug.Output = log; return log; }

    readonly SystemLanguage language = Application.systemLanguage;
    readonly TextWriter output = Debug.Output;

    public override void Dispose()
    {
        // Whatever a test set, the platform goes back to Android; the link test switches to
        // IPhonePlayer.
        Application.platform = RuntimePlatform.Android;
        Application.systemLanguage = language;
        Debug.Output = output;
        base.Dispose();
    }

    [Fact]
    public void SaveFileWritesDefaultsReadsThemBackAndAddsEachItemOnce()
    {
        // With no save file, the first run must create one holding the defaults: SFX 1, music 0.5,
        // sensitivity 0.8.
        File.Delete(SaveFile);
        var first = Rerun();
        Assert.Equal((1f, 0.5f, 0.8f), (first("VolumeSfx"), first("VolumeMusic"), first("Sensitivity")));
        Assert.True(File.Exists(SaveFile));
        SaveManager.VolumeMusic = 0.25f;
        SaveManager.Save();
        // A fresh run reading 0.25 shows that Save wrote the value to disk, not only to static
        // memory.
        Assert.Equal(0.25f, Rerun()("VolumeMusic"));

        var doll = Engine.Prefab("Doll").AddComponent<CollectItemScript>();
        doll.ItemId = "doll";
        var saved = new List<bool>();
        Action<bool> record = saved.Add;
        // The handler is removed in finally so a failing call cannot leave it attached to the
        // static event.
        SaveManager.OnCollectionItemSaved += record;
        try
        {
            SaveManager.AddItem(doll);
            SaveManager.AddItem(doll);
            SaveManager.AddItem(null);
        }
        finally { SaveManager.OnCollectionItemSaved -= record; }
        // Only the first add of an id reports true. The repeat and the null item report false, and
        // the id is stored once with false, the value the grid shows as an unseen item with a
        // star.
        Assert.Equal(new[] { true, false, false }, saved);
        Assert.Equal(new Dictionary<string, bool> { { "doll", false } }, Rerun()("CollectedItems"));
    }

    [Fact]
    public void UnreadableSaveFileIsLoggedAndReplacedByAFreshSave()
    {
        // Malformed JSON must be logged, replaced by the defaults with an empty collection, and
        // overwritten by a readable save.
        File.WriteAllText(SaveFile, "{not json");
        var log = Log();
        var run = Rerun();
        Assert.Equal((1f, 0.5f, 0.8f, false), (run("VolumeSfx"), run("VolumeMusic"), run("Sensitivity"), run("TutorialCompleted")));
        Assert.Empty((Dictionary<string, bool>)run("CollectedItems"));
        Assert.Contains("Failed to load", log.ToString());
        Assert.Contains("\"VolumeMusic\":0.5", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void SettingsShowApplyAndCancelTheSavedValuesInMenuAndLevel()
    {
        SaveManager.VolumeSfx = 0.3f;
        SaveManager.VolumeMusic = 0.4f;
        SaveManager.Sensitivity = 0.55f;
        Load("MainMenu");
        var main = Find<MainScript>();
        Assert.Equal((0.3f, 0.4f), (main.VolumeSliderSFX.value, main.VolumeSliderMusic.value));
        // The asserted pairs here and below (saved 0.55 with slider 0.5, 1 with 1, 0.1 with 0) fit
        // sensitivity = 0.1 + 0.9 × slider.
        Assert.Equal(0.5f, main.SensSlider.value, 4);

        Click("Settings");
        main.VolumeSliderSFX.value = 0.7f;
        main.VolumeSliderMusic.value = 0.2f;
        main.SensSlider.value = 1;
        // Deleting the file first proves that Apply also writes the save, not just the static
        // values.
        File.Delete(SaveFile);
        Click("Apply");
        Assert.Equal((0.7f, 0.2f, 1f), (SaveManager.VolumeSfx, SaveManager.VolumeMusic, SaveManager.Sensitivity));
        Assert.Equal(0.7f, SoundManager.GetVolumeSFX());
        Assert.Equal(0.2f, Music().volume);
        Assert.True(File.Exists(SaveFile));
        Click("Settings");
        main.VolumeSliderSFX.value = 0.1f;
        // Cancel reloads the sliders from the saved values, so the 0.1 set after Apply is dropped.
        Click("Cancel");
        Assert.Equal(0.7f, main.VolumeSliderSFX.value);

        // The level reads the saved sensitivity on load, and its pause-menu Apply updates the
        // player's controller at once.
        Load("Antehall Scene");
        var player = Find<PlayerMovementController>();
        Assert.Equal(1f, player.Sensitivity, 4);
        Click("Pause");
        Click("Settings");
        Find<LvlMainScript>().SensSlider.value = 0;
        Click("Apply");
        Assert.Equal(0.1f, player.Sensitivity, 4);
    }

    [Fact]
    public void MenuButtonsSwitchScreensWithFadesAndExitQuits()
    {
        Load("MainMenu");
        Engine.Run(1);
        var menu = Find<MainMenuControl>();
        Assert.True(menu.MainScreenGo.activeSelf);
        Assert.False(menu.LevelSelectGo.activeSelf);
        Button("Credits").Click();
        Engine.Run(0.25f);
        // A quarter second in, the main screen is part way through fading out and credits are not
        // shown yet; a second later the swap is complete.
        Assert.InRange(menu.MainScreenGo.GetComponent<UIPanel>().alpha, 0.1f, 0.9f);
        Assert.False(menu.CreditsGo.activeSelf);
        Engine.Run(1);
        Assert.Equal((false, true), (menu.MainScreenGo.activeSelf, menu.CreditsGo.activeSelf));
        Assert.Equal(1f, menu.CreditsGo.GetComponent<UIPanel>().alpha);

        // Escape backs out one level at a time: credits to the main screen, then the main screen
        // to the exit prompt.
        Escape();
        Assert.True(menu.MainScreenGo.activeSelf);
        Escape();
        Assert.True(menu.ExitGo.activeSelf);
        Click("Yes");
        Assert.True(Engine.HasQuit);
        menu.ExitGo.GetComponent<ExitFrameController>().Cancel();
        Assert.False(menu.ExitGo.activeSelf);

        // A second load of the menu in the same run is expected to open on level select.
        Load("MainMenu");
        Engine.Run(1);
        Assert.True(Find<MainMenuControl>().LevelSelectGo.activeSelf);
    }

    [Fact]
    public void EscapeLeavesLevelSelectClosesTheDescriptionFirstAndCancelsSettings()
    {
        // A collected locket gives the grid a cell that opens a description when clicked.
        SaveManager.CollectedItems["locket"] = true;
        SaveManager.VolumeSfx = 0.6f;
        Load("MainMenu");
        Engine.Run(1);
        var menu = Find<MainMenuControl>();
        Click("Play");
        Escape();
        Assert.True(menu.MainScreenGo.activeSelf);

        Click("Collection");
        UnityEngine.Object.FindObjectsOfType<MainMenuCollectionItem>()[0].GetComponent<UIButton>().Click();
        Engine.Run(1.2f);
        Assert.True(menu.ItemDescriptionFrame.activeSelf);
        // Escape closes only the description and leaves the collection up; a second Escape returns
        // to the main screen.
        Escape();
        Assert.Equal((false, true), (menu.ItemDescriptionFrame.activeSelf, menu.ItemCollectionGo.activeSelf));
        Escape();
        Assert.True(menu.MainScreenGo.activeSelf);

        Click("Settings");
        Find<MainScript>().VolumeSliderSFX.value = 0.1f;
        // Escape in settings acts like Cancel: the slider returns to the saved 0.6.
        Escape();
        Assert.Equal(0.6f, Find<MainScript>().VolumeSliderSFX.value);
        Assert.True(menu.MainScreenGo.activeSelf);
    }

    [Fact]
    public void CollectionGridMarksAndOpensCollectedItems()
    {
        // Only the doll is owned, with false meaning not yet viewed; English is forced so the
        // description text can be compared.
        SaveManager.CollectedItems["doll"] = false;
        Application.systemLanguage = SystemLanguage.English;
        Load("MainMenu");
        Click("Collection");
        var cells = UnityEngine.Object.FindObjectsOfType<MainMenuCollectionItem>();
        // Uncollected cells show a placeholder sprite and no star; each cell sits 100 units below
        // the one before, starting at y = -10.
        Assert.Equal(new[] { "unknownItem", "item_doll", "unknownItem" }, cells.Select(c => c.Sprite.spriteName));
        Assert.Equal(new[] { -10f, -110f, -210f }, cells.Select(c => c.transform.localPosition.y));
        Assert.Equal(new[] { false, true, false }, cells.Select(c => c.Star.activeSelf));
        var panel = Find<MainMenuControl>().ItemDescriptionFrame;
        cells[0].ShowItemDescription();
        Assert.False(panel.activeSelf);

        cells[1].GetComponent<UIButton>().Click();
        Engine.Run(1.2f);
        Assert.Equal(("Rag doll", "A child's doll with one button eye missing."), (Text("ItemName"), Text("ItemText")));
        Assert.Equal("item_doll", Find<MainMenuCollectionItemDescription>().Icon.spriteName);
        // Viewing the description marks the item as seen, which hides its star.
        Assert.True(SaveManager.CollectedItems["doll"]);
        Assert.False(cells[1].Star.activeSelf);
        // Viewing an item that is already seen must not write the save file.
        File.Delete(SaveFile);
        cells[1].ShowItemDescription();
        Assert.False(File.Exists(SaveFile));

        // Closing fades the panel over about a second before deactivating it.
        Button("CloseItem").Click();
        Engine.Run(0.5f);
        Assert.InRange(panel.GetComponent<UIPanel>().alpha, 0.1f, 0.9f);
        Engine.Run(1);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void BadCollectionJsonIsLoggedAndLeavesNoItems()
    {
        // Items is static, so it is cleared first; a null after the build can then only come from
        // the failed parse.
        CollectionManagerBase.Items = null;
        var log = Log();
        Engine.Build(() => Scenes.Add<CollectionManager>("Collection")._itemsSave = "[{oops");
        Assert.Null(CollectionManagerBase.Items);
        Assert.Contains("Can't parse json", log.ToString());
    }

    [Fact]
    public void MenuSpeaksTheSystemLanguageAndShowsOnlyItsEdition()
    {
        Application.systemLanguage = SystemLanguage.Russian;
        Load("MainMenu");
        Engine.Run(1);
        var menu = Find<MainMenuControl>();
        var grid = menu.ItemCollectionController.ScrollableArea.gameObject;
        // Hiding the grid first shows that opening the collection reactivates it.
        grid.SetActive(false);
        Click("Collection");
        Assert.True(grid.activeSelf);
        Click("Back");
        Click("Credits");
        // Among the credits labels, only the Russian one stays active.
        var shown = menu.CreditsGo.GetComponentsInChildren<UILabel>().Select(l => l.name);
        Assert.Equal(new[] { "InRussian" }, shown);
        Click("Back");
        Escape();
        Assert.Equal("Вы действительно хотите выйти?", Text("Question"));
    }

    [Fact]
    public void TranslationFallsBackToEnglishAndReportsErrors()
    {
        // The private static flag is reset by reflection so the manager starts uninitialized
        // whatever earlier tests did; the Unknown language exercises the English fallback.
        typeof(TranslationManager).GetField("_initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Application.systemLanguage = SystemLanguage.Unknown;
        UILabel label = null;
        Engine.Build(() =>
        {
            label = Scenes.Label("Question", null, "Exit_Question");
            var translations = Scenes.Add<TranslationManager>("Translations");
            Assert.Equal("Err:NotInitialized", translations.GetTranslation("Exit_Question"));
            translations.XmlFile = Resources.Load<TextAsset>("Translations");
            translations.gameObject.AddComponent<TranslationInitializer>();
        });
        // The label keeps the marker until a frame runs; after that frame the initializer has
        // loaded the file and the English text shows.
        Assert.Equal("Err:NotInitialized", label.text);
        Engine.Frame();
        Assert.Equal("Do you really want to quit?", label.text);
        Assert.Equal("Err:NoTranslationFound", TranslationManager.Instance.GetTranslation("No_Such_Key"));
        // The XML has comments beside the elements and only a Russian entry, so under the English
        // fallback the key counts as missing, and the comments must not break parsing.
        TranslationManager.Instance.XmlFile = new TextAsset("<T><!-- c --><Text key=\"Ru\"><!-- c --><Tr lang=\"Russian\">Да</Tr></Text></T>");
        TranslationManager.Instance.Initialize();
        Assert.Equal("Err:NoTranslationFound", TranslationManager.Instance.GetTranslation("Ru"));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndThePromoSlides()
    {
        // On the iPhone platform, Rate opens the iOS store address, the first expected entry in
        // OpenedUrls.
        Application.platform = RuntimePlatform.IPhonePlayer;
        SaveManager.Rated = false;
        Load("MainMenu");
        Engine.Run(6);
        Click("Rate");
        Assert.True(SaveManager.Rated);
        var promo = Find<MoreSlender>().transform;
        // MoreGames toggles the promo between y 100 and y 0; left open, it slides back on its own
        // within 4.5 seconds.
        Click("MoreGames");
        Assert.Equal(100f, promo.localPosition.y, 3);
        Click("MoreGames");
        Assert.Equal(0f, promo.localPosition.y, 3);
        Click("MoreGames");
        Assert.Equal(100f, promo.localPosition.y, 3);
        Engine.Run(4.5f);
        Assert.Equal(0f, promo.localPosition.y, 3);

        Click("Credits");
        // One click on a UrlButton with two addresses opens both, in order.
        Find<UrlButton>().Url = new[] { "https://a.example/", "https://b.example/" };
        Click("Site");
        Crosspromo.GameBaner banner = null;
        Engine.Build(() =>
        {
            var go = Scenes.Go("Banner");
            go.AddComponent<UnityEngine.UI.Image>();
            banner = go.AddComponent<Crosspromo.GameBaner>();
        });
        var icon = new Sprite();
        // BuildIcon is expected to set the image sprite and the address that Open then opens.
        banner.BuildIcon(icon, "https://game.example/");
        banner.Open();
        Assert.Same(icon, banner.GetComponent<UnityEngine.UI.Image>().sprite);
        // OpenedUrls keeps every opened address in order, so this one check covers Rate, both Site
        // links and the banner.
        Assert.Equal(new[] { "https://store.example/ios/free", "https://a.example/", "https://b.example/", "https://game.example/" }, Application.OpenedUrls);
    }

    [Fact]
    public void AnalyticsReportsOneLaunchEachLevelLoadSessionTimeAndQuit()
    {
        // Events are shared across tests and cleared so counts start at zero.
        Analytics.Events.Clear();
        Load("Comics");
        Load("MainMenu");
        Assert.Same(Find<GAManager>(), GAManager.instance);
        Application.Quit();
        // Loading the comics and the menu sends no scene event; quitting adds Exit after the
        // single Launch.
        Assert.Equal(new[] { "Launch", "Exit" }, Analytics.Events.Select(e => e.Key));

        Load("Antehall Scene");
        // Two level loads give two SceneLoaded events. Launch is still sent only once for the
        // whole run, and the session time under the scene's name is about 2 s.
        Load("Antehall Scene");
        Engine.Run(2);
        Find<GAManager>().SendLevelTime();
        Application.Quit();
        Func<string, IDictionary<string, object>> data = name => Analytics.Events.Last(e => e.Key == name).Value;
        Assert.Equal(2, Analytics.Events.Count(e => e.Key == "SceneLoaded"));
        Assert.Equal("Antehall Scene", data("SceneLoaded")["Scene"]);
        Assert.InRange((float)data("SessionTime")["Antehall Scene"], 2f, 2.1f);
        Assert.Equal(("Antehall Scene", "Antehall Scene"), (data("Exit")["scene"], data("Leave")["scene"]));
        Assert.Single(Analytics.Events, e => e.Key == "Launch");
    }

    static HttpListener Serve(out string url)
    {
        // A listener on port 0 gets a free port from the system; it is stopped at once so
        // HttpListener can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(() =>
        {
            try
            {
                // The loop serves requests until the listener is disposed; GetContext then throws
                // and the catch ends the task quietly.
                while (true)
                {
                    var context = server.GetContext();
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                    // Every reply starts with a UTF-8 byte order mark and echoes the request body,
                    // or "hello" when the body is empty, as it is for a GET.
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("\uFEFF" + (body == "" ? "hello" : body)));
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        });
        return server;
    }

    static void Until(Func<bool> done)
    {
        // Frames are pumped with a 1 ms sleep until the condition holds or ten seconds of wall
        // time pass; the final assert fails on timeout.
        for (var clock = Stopwatch.StartNew(); !done() && clock.Elapsed.TotalSeconds < 10; Thread.Sleep(1)) Engine.Frame();
        Assert.True(done());
    }

    [Fact]
    public void NetworkHelperCallsBackWithTheBodyWithoutItsByteOrderMark()
    {
        using var server = Serve(out var url);
        string got = null, posted = null;
        var ok = false;
        NetworkRequestHelper.Get(url + "hello", text => got = text);
        // The form fields reach the server as a=1&b=2, which it echoes back.
        NetworkRequestHelper.Post(url + "echo", new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }, (success, text) => { ok = success; posted = text; });
        Until(() => got != null && posted != null);
        Assert.Equal(("hello", "a=1&b=2", true), (got, posted, ok));
        // Query parameters follow the path in the dictionary's order.
        Assert.Equal("http://h/api/items?id=7&lang=en", PathGenerator.Path("http://h/", "api/items", new Dictionary<string, string> { { "id", "7" }, { "lang", "en" } }));
    }

    [Fact]
    public void NetworkHelperReportsNotFoundAndRefusedConnections()
    {
        string url, missing = null, refused = null;
        bool? found = null;
        // Disposing the server at the end of the block closes its port for the refused-connection
        // check.
        using (var server = Serve(out url))
        {
            NetworkRequestHelper.Get(url + "missing", text => missing = text);
            NetworkRequestHelper.Post(url + "missing", new Dictionary<string, string>(), (success, text) => found = success);
            Until(() => missing != null && found != null);
        }
        // On an error status, the one-argument Get callback receives the status line instead of a
        // body.
        Assert.Equal("404 Not Found", missing);
        Assert.False(found);
        bool? connected = null;
        // The two-argument overload reports failure with a non-empty error message.
        NetworkRequestHelper.Get(url, (success, text) => { connected = success; refused = text; });
        Until(() => connected != null);
        Assert.False(connected);
        Assert.False(string.IsNullOrEmpty(refused));
    }

    [Fact]
    public void MenuMusicFollowsTheButtonsAndWrappersCopyAnimatedValues()
    {
        Load("MainMenu");
        var music = Music();
        // Play switches the menu music to the level-select theme, and Back restores the main one.
        Assert.Equal(("Main_Menu_1", true), (music.clip.name, music.isPlaying));
        Click("Play");
        Assert.Equal("MidiMenu_1", music.clip.name);
        Click("Back");
        Assert.Equal("Main_Menu_1", music.clip.name);

        MecanimUIPanelAlpha fader = null;
        MecanimUIWidgetColorWrapper tint = null;
        Engine.Build(() =>
        {
            var go = Scenes.Go("Fader");
            go.AddComponent<UIPanel>();
            go.AddComponent<AudioSource>().clip = Scenes.Clip();
            fader = go.AddComponent<MecanimUIPanelAlpha>();
            tint = Scenes.Add<UISprite>("Tint").gameObject.AddComponent<MecanimUIWidgetColorWrapper>();
        });
        var sound = fader.GetComponent<AudioSource>();
        // Values written to the wrappers are copied onto the panel alpha and the sprite colour on
        // the next frame.
        fader.Alpha = 0.5f;
        tint.Color = Color.red;
        Engine.Frame();
        Assert.Equal(0.5f, fader.GetComponent<UIPanel>().alpha);
        // The fader's sound starts only when alpha reaches 1, not at 0.5, and once stopped it does
        // not restart while alpha stays at 1.
        Assert.False(sound.isPlaying);
        Assert.Equal(Color.red, tint.GetComponent<UISprite>().color);
        fader.Alpha = 1;
        Engine.Frame();
        Assert.True(sound.isPlaying);
        sound.Stop();
        Engine.Frame();
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void LoggerKeepsTheLast25Messages()
    {
        var messages = typeof(Logger).GetField("_messages", BindingFlags.NonPublic | BindingFlags.Instance);
        Logger.Instance.Clear();
        for (var i = 0; i < 30; i++) Logger.Instance.Log("m" + i);
        // After 30 messages only the newest 25, m5 to m29, remain in order.
        Assert.Equal(Enumerable.Range(5, 25).Select(i => "m" + i), (List<string>)messages.GetValue(Logger.Instance));
        Logger.Instance.Clear();
        Assert.Empty((List<string>)messages.GetValue(Logger.Instance));
    }

    [Fact]
    public void PathLengthSumsTheLegsAndTheGapToTheTarget()
    {
        // The legs are 5 long (origin to (3,4,0)) and 12 long (up to (3,4,12)), so 17; the target
        // lies 3 beyond the last point, giving 20.
        var path = new Pathfinding.Path { vectorPath = { Vector3.zero, new Vector3(3, 4, 0), new Vector3(3, 4, 12) } };
        var target = new GameObject("Target").transform;
        target.position = new Vector3(3, 4, 15);
        Assert.Equal(17f, path.Length(), 3);
        Assert.Equal(20f, path.Length(target), 3);
        // A single-point path has no legs and still yields 0 with a target, so the gap is not
        // added then; the last check is 1 + 4 + 4 = 9.
        Assert.Equal(0f, new Pathfinding.Path { vectorPath = { Vector3.one } }.Length(target));
        Assert.Equal(9f, new Vector3(1, 2, 2).SqrDistanceTo(Vector3.zero), 3);
    }
}
