using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads Splash, then reads one command a line from standard input and
/// runs the frames, taps, clicks and physics messages it asks for.
/// </summary>
public static class Program
{
    static GameObject contact;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line.Trim());
        }
    }

    public static void Start()
    {
        contact = null;
        Scenes.Register();
        Engine.Load("Splash");
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        if (new[] { "pass", "hit", "leave", "pick" }.Contains(words[0]) && !BirdObject())
        {
            Console.WriteLine("no bird in scene " + Engine.scene);
            return;
        }
        switch (words[0])
        {
            case "":
                return;
            case "wait":
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            case "tap":
                Engine.Tap();
                return;
            case "click":
                Click(arg);
                break;
            case "pass":
                Engine.Send(PlacedColumn(), "OnTriggerEnter2D", BirdObject().GetComponent<Collider2D>());
                break;
            case "hit":
                Hit();
                break;
            case "leave":
                if (contact != null)
                {
                    Engine.Send(BirdObject(), "OnCollisionExit2D", new Collision2D(contact));
                    contact = null;
                }
                break;
            case "pick":
                Pick(arg);
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Wait(Engine.frame);
    }

    /// <summary>Runs the frames of this many seconds (a frozen game's clock stands still meanwhile); while the
    /// bird touches a column, physics reports the contact each frame.</summary>
    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.frame); i > 0; i--)
        {
            if (contact != null && Time.timeScale > 0 && BirdObject() && !BirdObject().GetComponent<Rigidbody2D>().isKinematic)
            {
                Engine.Send(BirdObject(), "OnCollisionStay2D", new Collision2D(contact));
            }
            Engine.Frame();
        }
    }

    static void Click(string name)
    {
        Button button = Engine.All().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null || !button.enabled || !button.interactable)
        {
            Console.WriteLine("no button to click: " + name);
            return;
        }
        button.onClick.Invoke();
    }

    static GameObject BirdObject() => GameObject.Find("Bird");

    /// <summary>Scene 1's column and pickup pools.</summary>
    public static ColumnPool Pool() => GameObject.Find("GameControl").GetComponent<ColumnPool>();

    /// <summary>A column that ColumnPool has placed, else the first of the pool.</summary>
    static GameObject PlacedColumn()
    {
        GameObject[] columns = Pool().columns;
        return columns.FirstOrDefault(c => c.transform.position.x > 0) ?? columns[0];
    }

    /// <summary>The bird meets a column: a collision, or a trigger where the bird's collider is one.</summary>
    static void Hit()
    {
        GameObject column = PlacedColumn();
        if (BirdObject().GetComponent<Collider2D>().isTrigger)
        {
            Engine.Send(BirdObject(), "OnTriggerEnter2D", column.GetComponent<Collider2D>());
            return;
        }
        contact = column;
        Engine.Send(BirdObject(), "OnCollisionEnter2D", new Collision2D(column));
    }

    static void Pick(string tag)
    {
        GameObject pickup = Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.CompareTag(tag));
        if (pickup == null)
        {
            Console.WriteLine("no " + tag + " spawned");
            return;
        }
        Engine.Send(BirdObject(), "OnTriggerEnter2D", pickup.GetComponent<Collider2D>());
    }

    static void Show()
    {
        List<string> parts = new List<string> { "scene " + Engine.scene };
        Bird bird = UnityEngine.Object.FindObjectOfType<Bird>();
        if (bird)
        {
            parts.Add("score " + GameControl.instance.score);
            parts.Add("lives " + bird.hp);
            parts.Add("columns " + Pool().columns?[0].name);
            parts.Add("active powers " + string.Join(" ", Bird.power1, Bird.power2, Bird.power3));
        }
        parts.Add("cookies " + InGameData.cookies);
        parts.Add("crystals " + InGameData.cystals);
        parts.Add("charges " + string.Join(" ", InGameData.power1, InGameData.power2, InGameData.power3));
        parts.Add("highscore " + InGameData.highscore);
        parts.Add("premium " + InGameData.premium);
        AudioManager am = UnityEngine.Object.FindObjectOfType<AudioManager>();
        if (am)
        {
            parts.Add("music " + (am.bgm.isPlaying ? am.bgm.clip.name : "off"));
            parts.Add("effects " + (AudioManager.sfxoff ? "off" : "on"));
        }
        Console.WriteLine(string.Join(" | ", parts));
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas)
        {
            Console.WriteLine("shown: " + string.Join(" ", canvas.Tree().Where(g => g.transform.parent == canvas.transform && g.activeSelf).Select(g => g.name)));
            Console.WriteLine("texts: " + string.Join(" ", canvas.Tree().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>())
                .Where(t => t != null && t.text != string.Empty).Select(t => t.gameObject.name + "=\"" + t.text + "\"")));
        }
    }
}
