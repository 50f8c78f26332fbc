using System;
using System.IO;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs, fresh session state and a scene loaded by example/'s
/// builders; what the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        SessionManager.isFirstLaunch = true;
        SessionManager.screenNo = 0;
        SessionManager.currentLevelNumber = 0;
        SessionManager.currentSelectedGunIndex = 1;
        SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GameScene;
        SessionManager.LEVEL_END = false;
        SessionManager.shouldEnableLevelSelection = false;
        ConsoliAds.Instance = new ConsoliAds();
        typeof(GoogleGameCenter).GetField("signedIn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Host.RegisterScenes();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static void Load(Constants.SceneNameEnum scene)
    {
        SceneManager.LoadScene(scene.ToString());
        Engine.RunFrames(2);
    }

    /// <summary>
    /// Loads the gameplay scene in the given level, as the level-end and pause buttons do, optionally with
    /// its objective started.
    /// </summary>
    protected static GamePlayManager Level(int index, bool start = true)
    {
        SessionManager.currentLevelNumber = index;
        SessionManager.LEVEL_END = false;
        Load(Constants.SceneNameEnum.GamePlayScene);
        if (start)
            Click("Start");
        return UnityEngine.Object.FindObjectOfType<GamePlayManager>();
    }

    /// <summary>Opens the store from the level selection, as a player with too weak a gun does.</summary>
    protected static void OpenStore(int coins)
    {
        PlayerPrefs.SetInt(Constants.coins, coins);
        Load(Constants.SceneNameEnum.GameScene);
        Click("Levels");
        Click("Chapter 1");
        Click("Level 1");
        SessionManager.currentSelectedGunIndex = 0;
        Click("Play");
        Click("Open Store");
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), "no active button " + name);
        Engine.RunFrames(1);
    }

    protected static void Shoot(string path = null)
    {
        Assert.True(Host.Shoot(path), "cannot shoot " + path);
        Engine.RunFrames(1);
    }

    protected static void Wait(float seconds)
    {
        Engine.RunSeconds(seconds);
    }

    protected static T Find<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        Assert.NotNull(go);
        return go.GetComponent<T>();
    }

    protected static string TextOf(string path)
    {
        return Find<UnityEngine.UI.Text>(path).text;
    }

    protected static bool Active(string path)
    {
        return GameObject.Find(path) != null;
    }
}
