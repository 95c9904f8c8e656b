/*
 * Plays the game from a fresh install into a level and checks the rules of play. The tests cover
 * taps, column spawning and gap narrowing, scoring, pickups, power-ups, lives, the continue panel,
 * pause, highscore and scrolling backgrounds. Each test calls Game.Menu, which makes a new data
 * folder and resets the static engine, and then Game.Play, which clicks through to a world and
 * returns its Bird. Program.Do sends named actions such as "click Pause", "hit", "leave", "pass"
 * or "pick Cookie". Program.Wait and Engine.Frame advance the simulated clock. Values set on
 * InGameData before Game.Play are the state the level starts with.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// The stub's GameObject.Find only returns objects that are active in the hierarchy. So null
    /// here means hidden or absent, and a non-null result means on screen.
    /// </summary>
    static GameObject Shown(string name) => GameObject.Find(name);

    [Fact]
    public void TapLiftsTheBirdAndTheFifthTapOfAFirstLoginRecordsFirstPlay()
    {
        Game.Menu();
        Bird bird = Game.Play();
        Engine.Tap();
        Assert.True(bird.rb2d.velocity.y > 0);
        Assert.Null(Shown("Tap"));
        Program.Wait(0.4f);
        Assert.NotNull(Shown("Tap"));
        // These four taps, with the one above, make five. isFirstLogin must still be true before
        // each tap and turns false only after the fifth.
        for (int i = 0; i < 4; i++)
        {
            Assert.True(InGameData.isFirstLogin());
            Engine.Tap();
        }
        Assert.False(InGameData.isFirstLogin());
    }

    [Fact]
    public void ColumnsSpawnEachSecondInNewBandsWithGapsNarrowingPastEachCheck()
    {
        Game.Menu();
        Game.Play();
        float start = Time.time;
        // Index 9 is the tenth column. The test expects it to reach spawn x 5 between 10 and 10.5
        // simulated seconds after play starts, i.e. about one spawn a second.
        while (Program.Pool().columns[9].transform.position.x != 5)
        {
            Engine.Frame();
        }
        Assert.InRange(Time.time - start, 10, 10.5f);
        float[] heights = Program.Pool().columns.Select(c => c.transform.position.y).ToArray();
        Assert.All(Program.Pool().columns, c => Assert.Equal(5, c.transform.position.x));
        Assert.All(heights, y => Assert.InRange(y, -1.25f, 2));
        // Neighbouring columns must sit in different whole-number bands. For example, y values of
        // 0.3 and 0.9 both floor to 0 and would fail. With the range -1.25 to 2, the possible
        // bands are -2, -1, 0, 1 and 2.
        for (int i = 1; i < heights.Length; i++)
        {
            Assert.NotEqual(Mathf.Floor(heights[i - 1]), Mathf.Floor(heights[i]));
        }
        Assert.Contains(Program.Pool().cookies, c => c.activeSelf);

        // The ring goes on at column 0.
        int next = 0;
        // Each score is set just before a spawn. The loop runs frames until timeSinceLastSpawned
        // is back at 0, meaning a column was just placed, and that column is then read. The top
        // child is expected 0.1 lower and the bottom 0.05 higher at each step, so the gap goes
        // 8.0, 7.85, 7.7.
        foreach ((int score, float top, float bottom) in new[] { (13, 4.25f, -3.75f), (25, 4.15f, -3.7f), (37, 4.05f, -3.65f) })
        {
            GameControl.instance.score = score;
            do
            {
                Engine.Frame();
            }
            while (Program.Pool().timeSinceLastSpawned != 0);
            Transform column = Program.Pool().columns[next++].transform;
            // Three decimal places allow for float error in the summed child positions.
            Assert.Equal(top, column.GetChild(0).position.y, 3);
            Assert.Equal(bottom, column.GetChild(1).position.y, 3);
        }
    }

    [Fact]
    public void PassingAColumnScoresUntilTheRunIsOver()
    {
        Game.Menu();
        Game.Play();
        Program.Wait(1);
        Program.Do("pass");
        Assert.Equal(1, GameControl.instance.score);
        // With gameOver set directly, a second pass must leave the score at 1.
        GameControl.instance.gameOver = true;
        Program.Do("pass");
        Assert.Equal(1, GameControl.instance.score);
    }

    [Fact]
    public void EachPickupPaysItsCookiesOrCrystals()
    {
        Game.Menu();
        Game.Play();
        ColumnPool pool = Program.Pool();
        // Each row gives a pool, the tag the pick action uses, and the expected cookie and crystal
        // payout. "cystals" is the field name as InGameData spells it.
        var pickups = new (GameObject[] pool, string tag, int cookies, int crystals)[]
        {
            (pool.cookies, "Cookie", 1, 0), (pool.bcookies1, "BCookies5", 5, 0), (pool.bcookies2, "BCookies10", 10, 0),
            (pool.bcookies3, "BCookies15", 15, 0), (pool.bcookies4, "BCookies20", 20, 0), (pool.crystals, "Crystal", 0, 1),
            (pool.bcrystals1, "BCry2", 0, 2), (pool.bcrystals2, "BCry3", 0, 3), (pool.bcrystals3, "BCry4", 0, 4), (pool.bcrystals4, "BCry5", 0, 5),
        };
        foreach (var p in pickups)
        {
            int cookies = InGameData.cookies, crystals = InGameData.cystals;
            // Slot 9 is switched on so the pool has a live pickup. It must be off again after the
            // pick.
            p.pool[9].SetActive(true);
            Program.Do("pick " + p.tag);
            Assert.Equal((cookies + p.cookies, crystals + p.crystals), (InGameData.cookies, InGameData.cystals));
            Assert.False(p.pool[9].activeSelf);
        }
    }

    [Fact]
    public void PowerUpsSpendAChargeThenPassThroughFor15sOrShieldOneHit()
    {
        Game.Menu();
        InGameData.premium = true;
        InGameData.power1 = InGameData.power2 = 1;
        Bird bird = Game.Play();
        // Powers 1 and 2 each spend their single charge. While a power is on, a hit must leave hp
        // at 3, and after 15 s the collider must no longer be a trigger.
        foreach (int power in new[] { 1, 2 })
        {
            Program.Do("click Power" + power);
            Assert.Equal(0, power == 1 ? InGameData.power1 : InGameData.power2);
            Program.Do("hit");
            Assert.Equal(3, bird.hp);
            Program.Wait(15);
            Assert.False(bird.GetComponent<Collider2D>().isTrigger);
        }
        // With power3 at zero charges, the click must show no shield.
        Program.Do("click Power3");
        Assert.Null(Shown("Shield"));

        InGameData.power3 = 1;
        Program.Do("click Power3");
        Assert.Equal(0, InGameData.power3);
        // The shield takes this hit and is gone after "leave". The next hit then costs a life,
        // taking hp from 3 to 2.
        Program.Do("hit");
        Program.Do("leave");
        Assert.Equal(3, bird.hp);
        Assert.Null(Shown("Shield"));
        Program.Do("hit");
        Assert.Equal(2, bird.hp);
    }

    [Fact]
    public void AHitCostsALifeShowsItsIconClearsTheColumnsAndStartingAgainResumes()
    {
        Game.Menu();
        // With freelife, the bird starts with 2 hp instead of dying at the first hit.
        InGameData.freelife = true;
        Bird bird = Game.Play();
        Assert.Equal(2, bird.hp);
        Program.Wait(1);
        Program.Do("hit");
        Assert.Equal(1, bird.hp);
        Assert.NotNull(Shown("hb2"));
        // After a hit, every column is expected at x -26 and the run is stopped until StartAgain.
        Assert.All(Program.Pool().columns, c => Assert.Equal(-26, c.transform.position.x));
        Assert.False(GameControl.instance.gameStart);
        Program.Wait(0.5f);
        Program.Do("leave");
        Program.Do("click StartAgain");
        Assert.True(GameControl.instance.gameStart);
        Assert.True(bird.GetComponent<SpriteRenderer>().enabled);
        Program.Wait(1);
        // One second after resuming, a column must be back at spawn x 5.
        Assert.Contains(Program.Pool().columns, c => c.transform.position.x == 5);
    }

    [Fact]
    public void TheLastLifeFreezesTheRunAndACrystalGoesOn()
    {
        Game.Menu();
        // Two crystals, so paying one to continue leaves 1. The saved PlayerData JSON is checked
        // for that value too.
        InGameData.cystals = 2;
        Bird bird = Game.Play();
        Program.Wait(1);
        Program.Do("hit");
        Assert.NotNull(Shown("AdPanel"));
        // On the last life, the continue panel freezes time by setting timeScale to 0. Paying
        // restores it to 1 with hp 1.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Video").GetComponent<UnityEngine.UI.Button>().interactable);
        Program.Do("click Crystal");
        Assert.Equal(1, InGameData.cystals);
        Assert.Contains("\"cystals\":1", PlayerPrefs.GetString("PlayerData"));
        Assert.Equal((1f, 1), (Time.timeScale, bird.hp));
        Assert.NotNull(Shown("Pause"));
        // The column that was hit is also expected moved to x -26.
        Assert.Equal(-26, bird.hitObject.transform.position.x);
    }

    [Fact]
    public void TheVideoGoesOnButNotForPremiumAndDecliningEndsTheRun()
    {
        Game.Menu();
        Game.Play();
        Program.Wait(1);
        Program.Do("hit");
        // A fresh install has no crystals, so the Crystal button is off, while the Video button
        // still continues the run.
        Assert.False(Shown("Crystal").GetComponent<UnityEngine.UI.Button>().interactable);
        Program.Do("click Video");
        Assert.Null(Shown("AdPanel"));
        Assert.False(GameControl.instance.gamePause);

        Game.Menu();
        InGameData.premium = true;
        Bird bird = Game.Play();
        // hp is forced to 1 so that a single hit opens the panel, where a premium player gets no
        // video.
        bird.hp = 1;
        Program.Do("hit");
        Assert.False(Shown("Video").GetComponent<UnityEngine.UI.Button>().interactable);
        Program.Do("click NoThanks");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void PauseStopsTapsAndSpawningUntilResumed()
    {
        Game.Menu();
        Bird bird = Game.Play();
        Program.Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        // A tap and 2 s of waiting while paused must neither lift the bird nor spawn a column at x
        // 5.
        Engine.Tap();
        Program.Wait(2);
        Assert.Equal(0, bird.rb2d.velocity.y);
        Assert.All(Program.Pool().columns, c => Assert.NotEqual(5, c.transform.position.x));
        Program.Do("click Pause");
        Assert.Equal(1, Time.timeScale);
        Engine.Tap();
        Assert.True(bird.rb2d.velocity.y > 0);
    }

    [Fact]
    public void GameOverKeepsANewHighscoreAcrossRestartsAndReturnsToTheMenu()
    {
        Game.Menu();
        Game.Play();
        GameControl.instance.score = 3;
        Program.Do("hit");
        Program.Do("click NoThanks");
        Assert.Equal("MainMenu", Engine.scene);
        // Restart keeps the same data folder, so the highscore of 3 must be read back from saved
        // data.
        Game.Restart();
        Program.Wait(2.1f);
        Assert.Equal(3, InGameData.highscore);
        Game.Play();
        GameControl.instance.score = 1;
        // A lower score ending a run must not replace the stored highscore.
        GameControl.instance.BirdDied();
        Assert.Equal(3, InGameData.highscore);
    }

    [Fact]
    public void BackgroundsScrollFollowTheBirdAndAreRestoredWhenDisabled()
    {
        Game.Menu();
        Bird bird = Game.Play();
        Program.Wait(1);
        Renderer background = GameObject.Find("Background").GetComponent<Renderer>();
        Renderer clouds = GameObject.Find("Clouds").GetComponent<Renderer>();
        // Background offsets are expected to follow time at -0.1 and +0.1, wrapped into 0 to 1.
        // For example, time 3.2 gives -0.32 for the background, and Repeat turns that into 0.68.
        Assert.Equal(Mathf.Repeat(Time.time * -0.1f, 1), background.sharedMaterial.GetTextureOffset("_MainTex").x, 4);
        Assert.Equal(Mathf.Repeat(Time.time * 0.1f, 1), clouds.sharedMaterial.GetTextureOffset("_MainTex").x, 4);
        // The clouds follow the bird's x, with y at 0 and z at 1.
        Assert.Equal(new Vector3(bird.transform.position.x, 0, 1), clouds.transform.position);
        background.gameObject.SetActive(false);
        // Disabling the background must reset its texture offset to zero.
        Assert.Equal(Vector2.zero, background.sharedMaterial.GetTextureOffset("_MainTex"));
    }
}
