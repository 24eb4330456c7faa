/*
 * Base class for the xUnit game tests. Its static constructor starts one GameServer on Url for the
 * whole test run, and each test's constructor then resets the engine, the static Constants flags
 * and the server address. The remaining helpers drive the engine the way a player would: they send
 * messages, press keys and run the engine for a set number of seconds. Because these statics are
 * shared, test parallelization is turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine and fresh saved values, with the game server stand-in on loopback.
public abstract class GameTest : IDisposable
{
    protected const string Url = "http://127.0.0.1:8097/";
    /// <summary>
    /// Tests point ServerCallHandler.ServerURL here when they need a server call to fail, and then
    /// set it back to Url.
    /// </summary>
    protected const string DeadUrl = "http://127.0.0.1:9/";
    static GameTest()
    {
        // A static constructor runs once per test class type, so the server is started before the
        // first test uses Url.
        new GameServer(Url).Start();
    }

    protected GameTest()
    {
        Engine.Reset();
        // Every test gets its own file under a new Guid name, so values one test saves never reach
        // the next.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        ServerCallHandler.ServerURL = Url;
        // These statics outlive a scene load, so a test that sets one would leak it into later
        // tests without this reset.
        Constants.isComingFromGameplay = Constants.isComingFromTutorial = Constants.ShouldShowLevelUp = Constants.isBackButtonDisabled = false;
        Constants.CURRENT_EPISODE = 1;
        Constants.CachedServerData_GangBO.killPoints = 0;
        Prime31.GoogleIAB.paid = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PlayerPrefs.FilePath);
    }

    protected static void TutorialsDone()
    {
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
        Tank3DMenuTutorialManager.SetAirstrikeTutorialDone(1);
    }

    protected static MainMenu OpenMenu(float seconds = 1)
    {
        Engine.Load(Scenes.Menu);
        Engine.Run(seconds);
        return UnityEngine.Object.FindObjectOfType<MainMenu>();
    }

    protected static void Send(Component target, string message, float seconds = 1)
    {
        target.SendMessage(message);
        Engine.Run(seconds);
    }

    protected static void Back()
    {
        Engine.Press(KeyCode.Escape);
        Engine.Run(1);
    }

    protected static bool OnScreen(AnimateTweenUsingPositionArray panel)
    {
        // A panel counts as shown only when it is active and lies within 1 unit of positions[0],
        // its first position in the array.
        return panel.gameObject.activeInHierarchy && Vector3.Distance(panel.transform.localPosition, panel.positions[0]) < 1;
    }

    protected static GameObject Find(string name) { return Engine.Objects.First(g => g.name == name); }
}
