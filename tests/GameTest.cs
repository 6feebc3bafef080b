using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh stand-in engine (no objects, time 0, empty PlayerPrefs) with the
/// example's scene builder as the host.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        SceneManager.build = Scenes.Build;
        GameMaster.menuPoint = 0;
        GameMaster.isSoundOn = 0;
        GameMaster.isMusicOn = 0;
        LevelScores.doSave = false;
        PlayerControl.fbAmmo = 0;
    }

    // Loads a scene and runs its first frame, as the player does.
    protected static void Load(int index)
    {
        SceneManager.LoadScene(index);
        Host.Frame();
        Host.Frame();
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    // An inactive root to build level objects under, as a scene holds them before it wakes.
    protected static GameObject Level()
    {
        GameObject level = new GameObject("Level");
        level.SetActive(false);
        return level;
    }

    // What the game logged to the console while act ran.
    protected static string Log(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
