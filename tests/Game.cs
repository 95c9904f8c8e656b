using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example as a fresh install would: a new data folder, the engine reset, the game's
/// statics as a new process has them, then Splash.
/// </summary>
public static class Game
{
    public static void Boot(string player = null)
    {
        string data = Path.Combine(Path.GetTempPath(), "bird-" + Guid.NewGuid());
        Environment.SetEnvironmentVariable("BIRD_DATA", data);
        Environment.SetEnvironmentVariable("BIRD_PLAYER", player);
        Restart();
    }

    /// <summary>A fresh install, run until the main menu has started.</summary>
    public static void Menu(string player = null)
    {
        Boot(player);
        Program.Wait(2.1f);
    }

    /// <summary>From the main menu into scene 1 through the world's button.</summary>
    public static Bird Play(string world = "Heaven")
    {
        Program.Do("click Play");
        Program.Do("click " + world);
        Program.Wait(0.1f);
        return UnityEngine.Object.FindObjectOfType<Bird>();
    }

    /// <summary>The program starts again on the same device.</summary>
    public static void Restart()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        InGameData.characterList.Clear();
        AudioManager.bgmoff = AudioManager.sfxoff = false;
        Leaderboard.userid = null;
        Program.Start();
    }
}
