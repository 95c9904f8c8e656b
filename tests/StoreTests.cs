/*
 * Tests in-app purchases. A purchase approved through the test hook must grant its items, persist
 * them under the PlayerData prefs key and play the menu sound. An unapproved purchase followed by
 * a restore must change nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Reads the saved PlayerData JSON as a tuple in the InlineData column order: premium, cookies,
    /// crystals, then the flags for characters 1 and 2.
    /// </summary>
    static (bool, int, int, int, int) Saved()
    {
        PlayerData saved = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData"));
        return (saved.premium, saved.cookies, saved.cystals, saved.characterList[1], saved.characterList[2]);
    }

    static bool Sound() => GameObject.Find("Menu").GetComponent<AudioSource>().isPlaying;

    /// <summary>
    /// For example, mixedbundle must save 27000 cookies and 7000 crystals, and characterbundle must
    /// unlock both characters.
    /// </summary>
    [Theory]
    [InlineData("premium", true, 0, 0, 0, 0)]
    [InlineData("mixedbundle", false, 27000, 7000, 0, 0)]
    [InlineData("characterbundle", false, 0, 0, 1, 1)]
    [InlineData("char2", false, 0, 0, 0, 1)]
    [InlineData("cookies2000", false, 2000, 0, 0, 0)]
    [InlineData("crystals50", false, 0, 50, 0, 0)]
    public void AnApprovedPurchaseGrantsItsItemsSavesThemAndPlaysTheSound(string product, bool premium, int cookies, int crystals, int char1, int char2)
    {
        Game.Menu();
        UnityPurchasing.ApproveForTest(product);
        Program.Do("click Store");
        Program.Do("click " + product);
        Assert.Equal((premium, cookies, crystals, char1, char2), Saved());
        Assert.True(Sound());
    }

    [Fact]
    public void AnUnpaidPurchaseOrARestoreOffApplePlatformsGrantsNothing()
    {
        Game.Menu();
        Program.Do("click Store");
        Program.Do("click premium");
        // No ApproveForTest call precedes this, so the premium click stays unpaid, and the Restore
        // must also leave everything false or zero.
        Program.Do("click Restore");
        Assert.Equal((false, 0, 0, 0, 0), Saved());
        Assert.False(InGameData.premium);
        Assert.False(Sound());
    }
}
