/*
 * Keeps the player's progress in static fields and mirrors it to one JSON string under the
 * PlayerPrefs key "PlayerData", plus a few separate integer flags. SetData seeds that string once
 * with twenty character slots, with slot 0 unlocked. GetData copies the stored values into the
 * statics; SaveData and SaveDataForUseCrystal write them back by loading the stored object,
 * overwriting its fields and re-serializing. SaveData also pushes selected values to the online
 * database when the PlayerDataIn flag is 1, and setOnlineData overwrites the statics with server
 * values before saving. GetData and both save methods rely on SetData having run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameData : MonoBehaviour
{
    public static int pickedChar;
    public static int cookies;
    public static int cystals;

    public static int highscore;

    public static int power1;
    public static int power2;
    public static int power3;


    /// <summary>
    /// Integer form of premium, recomputed at the start of each save for the online record.
    /// </summary>
    public static int premiumint;
    /// <summary>
    /// Holds 1 when the character bundle is owned; a 1 forces slots 1 and 2 of characterList on
    /// every load.
    /// </summary>
    public static int ischarcterBundle;

    /// <summary>
    /// One entry per character, 1 meaning unlocked; its length comes from the stored data, twenty
    /// after SetData.
    /// </summary>
    public static List<int> characterList = new List<int>();

    public static bool premium;
    public static bool doublecookie;
    public static bool freelife;

    public static bool isplay = false;
    
    public static bool twitter;
    public static bool facebook;
    public static bool rated;


    public static bool preventlosedata;

    // Start is called before the first frame update
    void Start()
    {
        SetData();
        Application.CaptureScreenshot("Default.png");

        GetData();
    }



    // Update is called once per frame
    void Update()
    {

    }

    public static void SetData()
    {
        // An unset key reads as the empty string, so seeding happens only on first run and never
        // overwrites existing progress.
        if (PlayerPrefs.GetString("PlayerData") == string.Empty)
        {
            PlayerData pl = new PlayerData();

            for (int i = 0; i < 20; i++)
            {
                pl.characterList.Add(0);
            }
            // Character 0 starts unlocked, so a new player always has one character to pick.
            pl.characterList[0] = 1;

            string json = JsonUtility.ToJson(pl);

            PlayerPrefs.SetString("PlayerData", json);
        }

    }
    public static void GetData()
    {
        string serializedata = PlayerPrefs.GetString("PlayerData");
        // Relies on SetData having already stored a value under this key.
        PlayerData pl = JsonUtility.FromJson<PlayerData>(serializedata);
        premium = pl.premium;
        cookies = pl.cookies;
        cystals = pl.cystals;
        ischarcterBundle = pl.doublechar;
        highscore = pl.highscore;
        pickedChar = pl.pickedChar;
        power1 = pl.power1;
        power2 = pl.power2;
        power3 = pl.power3;
        doublecookie = pl.doublecookie;
        freelife = pl.freelife;
        twitter = pl.twitter;
        facebook = pl.facebook;
        rated = pl.rated;
        // Cleared before refilling, so repeated loads do not append duplicate entries.
        characterList.Clear();
        for (int i = 0; i < pl.characterList.Count; i++)
        {
            characterList.Add(pl.characterList[i]);
        }
        if(ischarcterBundle == 1)
        {
            characterList[1] = 1;
            characterList[2] = 1;
        }
    }
    public static void SaveData()
    {
        if (premium)
        {
            premiumint = 1;
        }
        else
        {
            premiumint = 0;
        }

        // Starts from the stored object rather than a fresh one, so any field not copied below
        // keeps its saved value.
        string serializedata = PlayerPrefs.GetString("PlayerData");
        PlayerData pl = JsonUtility.FromJson<PlayerData>(serializedata);
        pl.premium = premium;
        pl.pickedChar = pickedChar;
        pl.cookies = cookies;
        pl.cystals = cystals;
        pl.highscore = highscore;
        pl.power1 = power1;
        pl.power2 = power2;
        pl.power3 = power3;
        pl.doublechar = ischarcterBundle;
        pl.doublecookie = doublecookie;
        pl.freelife = freelife;
        pl.twitter = twitter;
        pl.facebook = facebook;
        pl.rated = rated;
        // Copies only as many entries as the stored list holds; characterList must be at least
        // that long.
        for (int i = 0; i < pl.characterList.Count; i++)
        {
            pl.characterList[i] = characterList[i];
        }
        if (ischarcterBundle == 1)
        {
            characterList[1] = 1;
            characterList[2] = 1;
        }
        string json = JsonUtility.ToJson(pl);
        PlayerPrefs.SetString("PlayerData", json);
        // Goes online only when PlayerDataIn is 1; otherwise the save stays local.
        if (isPlayerDataIn())
        {
            Debug.LogError("down down" + InGameData.isPlayerDataIn());
            // Unlocking both slots 1 and 2 individually also sets the bundle flag for the pushed
            // record; the JSON was already written, so the local doublechar picks this up on the
            // next save.
            if (characterList[1] == 1 && characterList[2] == 1)
            {
                ischarcterBundle = 1;
            }
            Player player = new Player(Leaderboard.userid, premiumint, cookies, cystals, power1, power2, power3, ischarcterBundle);
            DatabaseManager.sharedInstance.UpdatePlayerData(player, Leaderboard.userid);
        }
        else
        {
            Debug.LogError("down down" + InGameData.isPlayerDataIn());
        }

    }
    /// <summary>
    /// Performs the same local write as SaveData but never calls the database.
    /// </summary>
    public static void SaveDataForUseCrystal()
    {
        if (premium)
        {
            premiumint = 1;
        }
        else
        {
            premiumint = 0;
        }

        string serializedata = PlayerPrefs.GetString("PlayerData");
        PlayerData pl = JsonUtility.FromJson<PlayerData>(serializedata);
        pl.premium = premium;
        pl.pickedChar = pickedChar;
        pl.cookies = cookies;
        pl.cystals = cystals;
        pl.highscore = highscore;
        pl.power1 = power1;
        pl.power2 = power2;
        pl.power3 = power3;
        pl.doublechar = ischarcterBundle;
        pl.doublecookie = doublecookie;
        pl.freelife = freelife;
        pl.twitter = twitter;
        pl.facebook = facebook;
        pl.rated = rated;
        for (int i = 0; i < pl.characterList.Count; i++)
        {
            pl.characterList[i] = characterList[i];
        }
        if (ischarcterBundle == 1)
        {
            characterList[1] = 1;
            characterList[2] = 1;
        }
        string json = JsonUtility.ToJson(pl);
        PlayerPrefs.SetString("PlayerData", json);
    }
    public static void setOnlineData(int ispremium, int _cookies, int crystals, int magnet, int shield, int thunder, int charcterbundle)
    {
        // The server sends premium as 0 or 1; any value other than 1 means not premium.
        if (ispremium == 1)
        {
            premium = true;
        }
        else
        {
            premium = false;
        }

        cookies = _cookies;
        cystals = crystals;
        power1 = magnet;
        power2 = shield;
        power3 = thunder;
        ischarcterBundle = charcterbundle;

        // Stores the server values locally and, if PlayerDataIn is 1, pushes them straight back.
        SaveData();
    }

    /// <summary>
    /// These flags live under their own PlayerPrefs keys, outside the JSON string.
    /// </summary>
    public static void setPlayerPrefsAvailable(int IsAlreadyInstalled)
    {
        PlayerPrefs.SetInt("IsAlreadyInstalled", IsAlreadyInstalled);
    }
    public static void FirstPlay(int _FirstPlay)
    {
        PlayerPrefs.SetInt("FirstPlay", _FirstPlay);
    }

    public static void setPlayerPrefLoogedin(int IsAlreadyLogged)
    {
        PlayerPrefs.SetInt("IsAlreadyLogged", IsAlreadyLogged);
    }
    public static void setPlayerDataIn(int PlayerDataIn)
    {
        PlayerPrefs.SetInt("PlayerDataIn", PlayerDataIn);
    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so a fresh install reads as not installed.
    /// </summary>
    public static bool isAlreadyInstalled()
    {
        int flag = PlayerPrefs.GetInt("IsAlreadyInstalled");
        if (flag == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool isPlayerDataIn()
    {
        int flag = PlayerPrefs.GetInt("PlayerDataIn");
        if (flag == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool isAlreadyLoggedUser()
    {
        int flag = PlayerPrefs.GetInt("IsAlreadyLogged");
        if (flag == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The test is inverted here: a missing or 0 FirstPlay flag means first login, and FirstPlay(1)
    /// clears it.
    /// </summary>
    public static bool isFirstLogin()
    {
        int flag = PlayerPrefs.GetInt("FirstPlay");
        if (flag == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
