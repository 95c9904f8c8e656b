/*
 * Checks the main menu from a fresh install. The tests cover which panel shows and its music, the
 * three sound toggles, unlocking worlds by highscore, saved data on first start and after a
 * restart, and the seven-day reward cycle. Game.Restart starts the program again over the same
 * data folder. HoursLater rewrites the saved reward time before such a restart to imitate hours
 * passing.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static AudioManager Audio() => UnityEngine.Object.FindObjectOfType<AudioManager>();

    [Fact]
    public void APanelOpensAloneWithTheClickAndItsMusic()
    {
        Game.Menu();
        Program.Do("click Play");
        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        // After Play, only panel 1 of the five is open. The music clip "4" and the "click" effect
        // are expected; Back returns to panel 0 and clip "0".
        Assert.Equal(new[] { false, true, false, false, false }, menu.Panels.Select(p => p.activeSelf));
        Assert.Equal(("4", "click"), (Audio().bgm.clip.name, Audio().uisfx.clip.name));
        Program.Do("click Back");
        Assert.True(menu.Panels[0].activeSelf);
        Assert.Equal("0", Audio().bgm.clip.name);
    }

    [Fact]
    public void SoundTogglesSwitchMusicEffectsOrBothAndTheirSprites()
    {
        Game.Menu();
        Program.Do("click Settings");
        // Toggle images: 0 is music, 1 is effects and 2 is both. Their sprite names show each
        // state.
        Image[] toggles = UnityEngine.Object.FindObjectOfType<MainMenu>().SettingToggle;
        Program.Do("click Music");
        Assert.False(Audio().bgm.isPlaying);
        Assert.Equal("off", toggles[0].sprite.name);
        Program.Do("click Music");
        Assert.True(Audio().bgm.isPlaying);
        Program.Do("click Effects");
        Assert.True(AudioManager.sfxoff);
        Assert.Equal(("off", "both off"), (toggles[1].sprite.name, toggles[2].sprite.name));
        // With effects off, asking for a sound effect must not start it playing.
        Audio().PlayEffects("cookie");
        Assert.False(Audio().sfx.isPlaying);
        Program.Do("click Sound");
        Assert.True(AudioManager.bgmoff && AudioManager.sfxoff);
        Program.Do("click Sound");
        Assert.False(AudioManager.bgmoff || AudioManager.sfxoff);
        Assert.Equal(("on", "on", "both on"), (toggles[0].sprite.name, toggles[1].sprite.name, toggles[2].sprite.name));
    }

    [Fact]
    public void IceOpensAt100AndHellAt200()
    {
        Game.Menu();
        // A highscore of 100 opens Ice (white) but not Hell (grey).
        InGameData.highscore = 100;
        Program.Do("click Play");
        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        Assert.Equal((Color.white, Color.grey), (menu.icebut.GetComponent<Image>().color, menu.hellbut.GetComponent<Image>().color));
        Program.Do("click Hell");
        // LoadScene only takes effect at the end of a frame. So a frame must run before the scene
        // check can show that Hell did not load.
        Engine.Frame();
        Assert.Equal("MainMenu", Engine.scene);
        Game.Play("Ice");
        Assert.StartsWith("IceColumn", Program.Pool().columns[0].name);
    }

    [Fact]
    public void SavedDataIsCreatedOnTheFirstStartAndReadBackLater()
    {
        Game.Menu();
        Assert.Equal(20, InGameData.characterList.Count);
        Assert.Equal(1, InGameData.characterList[0]);
        InGameData.cookies = 42;
        // With the bundle flag saved, characters 1 and 2 are expected owned after restart. The
        // list stays at 20 entries afterwards.
        InGameData.ischarcterBundle = 1;
        InGameData.SaveData();
        Game.Restart();
        Program.Wait(2.1f);
        Assert.Equal(42, InGameData.cookies);
        Assert.Equal((1, 1), (InGameData.characterList[1], InGameData.characterList[2]));
        Program.Wait(2);
        Assert.Equal(20, InGameData.characterList.Count);
    }

    /// <summary>Moves the next reward's time back, then the program starts again with the rewards shown.</summary>
    static void HoursLater(double hours)
    {
        // The reward time is stored as the text of DateTime.ToBinary. It is parsed, moved back by
        // the given hours and written back before the restart.
        DateTime next = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("RewardHour")));
        PlayerPrefs.SetString("RewardHour", next.AddHours(-hours).ToBinary().ToString());
        Game.Restart();
        Program.Wait(2.1f);
        Program.Do("click Rewards");
    }

    /// <summary>
    /// Order: cookies, crystals, power1, power2, power3.
    /// </summary>
    static (int, int, int, int, int) Owned() => (InGameData.cookies, InGameData.cystals, InGameData.power1, InGameData.power2, InGameData.power3);

    [Fact]
    public void SevenDailyRewardsInTurnOnceEach24hRestartingAfterAMissedDay()
    {
        Game.Menu();
        Program.Do("click Rewards");
        Program.Do("click Gift0");
        Assert.Equal((50, 0, 0, 0, 0), Owned());
        // Claiming again right after day 0 must give nothing.
        Program.Do("click Gift1");
        Assert.Equal((50, 0, 0, 0, 0), Owned());

        // Expected totals after days 1 to 6: power1, +75 cookies, power2, +90 cookies, power3,
        // then +25 crystals.
        var days = new[] { (50, 0, 1, 0, 0), (125, 0, 1, 0, 0), (125, 0, 1, 1, 0), (215, 0, 1, 1, 0), (215, 0, 1, 1, 1), (215, 25, 1, 1, 1) };
        for (int day = 1; day <= 6; day++)
        {
            HoursLater(25);
            Program.Do("click Gift" + day);
            Assert.Equal(days[day - 1], Owned());
        }
        // 23 hours is too early; the claim must change nothing. Adding 2 more (25 in all) makes
        // day 0 due again, wrapping after day 6, for +50 cookies.
        HoursLater(23);
        Program.Do("click Gift0");
        Assert.Equal(days[5], Owned());
        HoursLater(2);
        Program.Do("click Gift0");
        Assert.Equal((265, 25, 1, 1, 1), Owned());

        // A day missed: day 0 again, not day 1's power-up.
        HoursLater(49);
        Program.Do("click Gift0");
        // After the missed day, day 0's 50 cookies are paid again, taking 265 to 315.
        Assert.Equal((315, 25, 1, 1, 1), Owned());
    }
}
