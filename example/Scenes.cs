using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The editor's part: the scenes Splash, MainMenu and 1 as objects with the game's components,
/// inspector values, prefabs, blank placeholder art and each button wired to what it calls.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("Splash", Splash);
        Engine.Register("MainMenu", MainMenuScene);
        Engine.Register("1", Game);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.SetActive(active);
        return go;
    }

    static Button MakeButton(Transform parent, string name, Action onClick)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static T[] Named<T>(params string[] names) where T : UnityEngine.Object, new()
    {
        return names.Select(n => new T { name = n }).ToArray();
    }

    static void Splash()
    {
        Make("Splash").AddComponent<MySplash>();
        GameObject audio = Make("Audio");
        AudioManager am = audio.AddComponent<AudioManager>();
        am.bgm = audio.AddComponent<AudioSource>();
        am.sfx = audio.AddComponent<AudioSource>();
        am.uisfx = audio.AddComponent<AudioSource>();
        am.tracks = Named<AudioClip>("0", "1", "2", "3", "4");
        am.effects = Named<AudioClip>("collide", "cookie", "crystal", "click");
        Make("Database").AddComponent<DatabaseManager>();
    }

    static void MainMenuScene()
    {
        GameObject menu = Make("Menu");
        menu.AddComponent<InGameData>();
        MainMenu main = menu.AddComponent<MainMenu>();
        Leaderboard board = menu.AddComponent<Leaderboard>();
        IAPManager iap = menu.AddComponent<IAPManager>();
        RewardSetup reward = menu.AddComponent<RewardSetup>();
        menu.AddComponent<AudioSource>().clip = new AudioClip { name = "coins" };

        Transform canvas = Make("Canvas").transform;
        main.Panels = new[] { "MainPanel", "WorldPanel", "SettingsPanel", "RewardPanel", "StorePanel" }
            .Select((n, i) => Make(n, canvas, i == 0)).ToArray();
        Transform[] p = main.Panels.Select(g => g.transform).ToArray();
        main.loading = board.loading = Make("Loading", canvas);
        MakeButton(p[0], "Play", () => main.OpenPanel(1));
        MakeButton(p[0], "Settings", () => main.OpenPanel(2));
        MakeButton(p[0], "Rewards", () => main.OpenPanel(3));
        MakeButton(p[0], "Store", () => main.OpenPanel(4));
        MakeButton(p[0], "Leaderboard", board.ShowLeaderBoard);
        for (int i = 1; i < p.Length; i++)
        {
            MakeButton(p[i], "Back", () => main.OpenPanel(0));
        }

        MakeButton(p[1], "Heaven", () => main.LoadGame(0));
        main.icebut = MakeButton(p[1], "Ice", () => main.LoadGame(1));
        main.hellbut = MakeButton(p[1], "Hell", () => main.LoadGame(2));
        foreach (Button locked in new[] { main.icebut, main.hellbut })
        {
            locked.GetComponent<Image>().color = Color.grey;
            Label(locked.transform, "Lock", locked == main.icebut ? "100" : "200");
        }

        main.SettingToggle = new[] { "Music", "Effects", "Sound" }.Select(n => MakeButton(p[2], n, null).GetComponent<Image>()).ToArray();
        main.Toggles = Named<Sprite>("on", "off", "both on", "both off");
        main.maskTexture = new Texture2D { name = "mask" };

        reward.MainReward = Label(p[0], "MainReward");
        reward.RewardInfo = Label(p[3], "RewardInfo");
        reward.giftButtons = Enumerable.Range(0, 7).Select(i => MakeButton(p[3], "Gift" + i, reward.ClaimReward)).ToArray();
        reward.giftOverImgs = reward.giftButtons.Select(b => Make("Overlay", b.transform).AddComponent<Image>()).ToArray();
        reward.overlays = Named<Sprite>("locked", "today", "claimed");

        iap.charList = new[] { "char0", "char1", "char2" };
        iap.cookielist = new[] { "cookies500", "cookies2000" };
        iap.cookiepoints = new[] { 500, 2000 };
        iap.crystallist = new[] { "crystals50", "crystals200" };
        iap.crystalpoints = new[] { 50, 200 };
        foreach (string id in new[] { iap.premium, iap.mixedbundle, iap.characterbundle }.Concat(iap.charList).Concat(iap.cookielist).Concat(iap.crystallist))
        {
            MakeButton(p[4], id, () => iap.OnPurchaseClicked(id));
        }
        MakeButton(p[4], "Restore", iap.RestorePurchases);
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject go = Engine.Prefab(Make(name));
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Collider2D>().isTrigger = true;
        return go;
    }

    static GameObject ColumnPrefab(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Column column = go.AddComponent<Column>();
        column.top = Make("Top", go.transform).transform;
        column.bot = Make("Bottom", go.transform).transform;
        column.top.position = new Vector2(0, 4.35f);
        column.bot.position = new Vector2(0, -3.8f);
        foreach (Transform piece in new[] { column.top, column.bot })
        {
            piece.gameObject.AddComponent<SpriteRenderer>();
            piece.gameObject.AddComponent<Collider2D>();
        }
        return go;
    }

    static void Game()
    {
        GameObject control = Make("GameControl");
        GameControl game = control.AddComponent<GameControl>();
        ColumnPool pool = control.AddComponent<ColumnPool>();
        pool.heavencol = ColumnPrefab("HeavenColumn");
        pool.icecol = ColumnPrefab("IceColumn");
        pool.hellcol = ColumnPrefab("HellColumn");
        pool.cookie = Prefab("Cookie", "Cookie");
        pool.crystal = Prefab("Crystal", "Crystal");
        pool.bundleCookies1 = Prefab("Cookies5", "BCookies5");
        pool.bundleCookies2 = Prefab("Cookies10", "BCookies10");
        pool.bundleCookies3 = Prefab("Cookies15", "BCookies15");
        pool.bundleCookies4 = Prefab("Cookies20", "BCookies20");
        pool.bundleCrystal1 = Prefab("Crystals2", "BCry2");
        pool.bundleCrystal2 = Prefab("Crystals3", "BCry3");
        pool.bundleCrystal3 = Prefab("Crystals4", "BCry4");
        pool.bundleCrystal4 = Prefab("Crystals5", "BCry5");

        GameObject go = Make("Bird");
        go.transform.position = new Vector2(-1.5f, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        Make("Power1Effect", go.transform, false);
        Make("Power2Effect", go.transform, false);
        GameObject shield = Make("Shield", go.transform, false);
        Make("ShieldBack", shield.transform).AddComponent<SpriteRenderer>();
        Make("ShieldFront", shield.transform).AddComponent<SpriteRenderer>();
        Bird bird = go.AddComponent<Bird>();
        bird.upForce = 200;
        bird.coockieBurst = Make("CookieBurst", null, false);
        bird.crystalBurst = Make("CrystalBurst", null, false);
        bird.lostLifeEffect = Make("LifeLost", null, false);
        bird.lostLifeEffect.AddComponent<Animator>();

        Transform canvas = Make("Canvas").transform;
        game.pauseObj = MakeButton(canvas, "Pause", game.PauseGame).gameObject;
        for (int i = 1; i <= 3; i++)
        {
            int power = i;
            MakeButton(canvas, "Power" + power, () => bird.SetPowerUp(power));
        }
        bird.tapobject = Make("Tap", canvas);
        game.hb1 = Make("hb1", canvas, false);
        game.hb2 = Make("hb2", canvas, false);
        game.hb3 = Make("hb3", canvas, false);
        bird.adPanel = Make("AdPanel", canvas, false);
        bird.crybutton = MakeButton(bird.adPanel.transform, "Crystal", bird.UseCrystal).gameObject;
        bird.watchbutton = MakeButton(bird.adPanel.transform, "Video", bird.WatchVideo).gameObject;
        MakeButton(bird.adPanel.transform, "NoThanks", bird.Decline);
        bird.startAgainPanel = Make("StartAgainPanel", canvas, false);
        MakeButton(bird.startAgainPanel.transform, "StartAgain", bird.StartAgain);

        foreach (string layer in new[] { "Background", "Clouds" })
        {
            GameObject bg = Make(layer);
            bg.AddComponent<Renderer>();
            ScrollBG scroll = bg.AddComponent<ScrollBG>();
            scroll.scroll = true;
            scroll.scrollSpeed = 0.1f;
            scroll.layername = layer;
            scroll.left = layer == "Background";
            scroll.right = scroll.follow = layer == "Clouds";
            scroll.player = go.transform;
            scroll.ZAxis = 1;
        }
    }
}
