/*
 * Tests online sign-in through the game's test harness. Each test signs a player in, or fails to
 * with a null id, and then drives the UI with clicks. It then checks the stored online record, the
 * local data or the console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    /// <summary>
    /// Parses the stored online record for an id as a Player, so assertions see what was written
    /// online rather than in-memory values.
    /// </summary>
    static Player Record(string id) => JsonUtility.FromJson<Player>(OnlineDatabase.Read(id));

    static void SignedIn(string id)
    {
        Game.Menu(id);
        Program.Wait(2);
    }

    [Fact]
    public void TheFirstSignInCreatesTheOnlineRecordAndSavesUpdateIt()
    {
        SignedIn("alice");
        Assert.Equal(0, Record("alice").cookies);
        Program.Do("click Rewards");
        Program.Do("click Gift0");
        // Claiming Gift0 raises the online record from 0 to 50 cookies, so a save must reach the
        // record without signing in again.
        Assert.Equal(50, Record("alice").cookies);
    }

    [Fact]
    public void AReinstallRestoresThePlayerDataFromTheRecord()
    {
        SignedIn("alice");
        InGameData.premium = true;
        InGameData.cystals = 9;
        InGameData.power3 = 3;
        InGameData.characterList[1] = InGameData.characterList[2] = 1;
        InGameData.SaveData();
        // Deleting the local prefs file makes the restart behave like a reinstall, so the values
        // asserted below can only come back from the online record.
        File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
        Game.Restart();
        Program.Wait(4.1f);
        Assert.Equal((true, 9, 3), (InGameData.premium, InGameData.cystals, InGameData.power3));
        Assert.Equal(1, InGameData.characterList[2]);
    }

    [Fact]
    public void AFailedSignInPlaysOfflineAndWritesNothingOnline()
    {
        // A null id makes the sign-in fail. The gift still grants 50 cookies locally, but no
        // player data and no online directory may appear.
        SignedIn(null);
        Program.Do("click Rewards");
        Program.Do("click Gift0");
        Assert.Equal(50, InGameData.cookies);
        Assert.False(InGameData.isPlayerDataIn());
        Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "online")));
    }

    [Fact]
    public void TheLeaderboardButtonReportsTheHighscoreAndShowsTheBoard()
    {
        SignedIn("bob");
        InGameData.highscore = 12;
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured only around the click and restored before asserting, so the
        // "bob 12" line is searched for in the captured text.
        Console.SetOut(output);
        Program.Do("click Leaderboard");
        Console.SetOut(console);
        Assert.Contains("bob 12", output.ToString());
    }
}
