using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is global: each test starts from a reset engine with the example's scenes
// registered, a fixed random seed and the save in a temporary folder.
public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    }

    protected GameTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        typeof(MainMenuControl).GetField("loaded_once", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(GAManager).GetField("launched", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // The store keeps its first listener in a static: a fresh one per test, as one app run has.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveManager.CollectedItems.Clear();
        SaveManager.TutorialCompleted = true;
        SoundManager.Mute(false);
        Scenes.Register();
    }

    public virtual void Dispose() { Assert.Empty(Engine.Errors); }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    // Runs the frames with the log kept and counts the heartbeats the HUD played.
    protected static int Heartbeats(float seconds)
    {
        var log = new StringWriter();
        Debug.Output = log;
        Engine.Run(seconds);
        return log.ToString().Split('\n').Count(l => l.StartsWith("Sound: HeartBeating"));
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static UIButton Button(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<UIButton>().FirstOrDefault(b => b.name == name && b.canClick);
    }

    // Clicks the button and lets a second of game time pass.
    protected static void Click(string name)
    {
        Button(name).Click();
        Engine.Run(1);
    }

    protected static string Text(string label)
    {
        return UnityEngine.Object.FindObjectsOfType<UILabel>().First(l => l.name == label).text;
    }
}
