/*
 * Signs the player into Google Play Games and decides where progress comes from: local
 * PlayerPrefs, a new online record, or a download from the database. Start configures and
 * activates the platform, then calls Login after two seconds, and ProcessAuthentication routes the
 * result. Signed-in users not yet flagged as logged in go through the ChcekIsLogIn coroutine. It
 * waits on nowGoFurthur and then reads islogin, static flags this class reads but never sets,
 * before creating or fetching the player. The static userid set here is the key
 * InGameData.SaveData uses for online updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;


public class Leaderboard : MonoBehaviour
{
    public static string userid = null;
    private string username;
    public static bool islogin;
    public static bool nowGoFurthur;
    public static bool nowGoFurthurgo;
    public GameObject loading;
    private AudioManager am;
    void Start()
    {
        // Reset to 0 so that no save pushes to the database until sign-in has settled.
        InGameData.setPlayerDataIn(0);
        am = FindObjectOfType<AudioManager>();
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();


        PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.Activate();

        // Login is called by name, so renaming the method silently stops this delayed call.
        Invoke("Login",2f);

    }
    void Update()
    {
    }
    public void Login()
    {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated.");
            // The platform's local user id serves as both the name and the database key.
            username = Social.localUser.id;
            userid = username;
            // Only users never marked as logged in go through the online check; returning users
            // load local data.
            if (!InGameData.isAlreadyLoggedUser())
            {
                StartCoroutine("ChcekIsLogIn");
                InGameData.isplay = true;
            }
            else
            {
                // SetData runs before GetData so that a missing local string is seeded first.
                InGameData.SetData();
                InGameData.GetData();
            }
            loading.SetActive(false);
            Debug.Log("false");
            InGameData.setPlayerDataIn(1);
        }
        else
        {
            Debug.Log("Failed to authenticate");
            // On failure, local data is loaded without calling SetData, so this depends on an
            // earlier run having seeded it.
            InGameData.GetData();
            InGameData.FirstPlay(1);
            loading.SetActive(false);
            Debug.Log("false");
            InGameData.setPlayerDataIn(0);
            Debug.LogError("false");
        }
    }

    IEnumerator ChcekIsLogIn()
    {
        InGameData.setPlayerDataIn(1);
        Router.playerSignUp(userid);
        // Polls every 0.1 s with no timeout; the coroutine stays here until nowGoFurthur becomes
        // true.
        while (!nowGoFurthur)
        {
            yield return new WaitForSeconds(0.1f);
            Debug.Log("in loop");
        }
        
        if (!islogin)
        {
            // A new online record starts with every value at zero, regardless of local progress.
            Player player = new Player(userid, 0, 0, 0, 0, 0, 0, 0);


            DatabaseManager.sharedInstance.CreateNewPlayer(player, userid);
            InGameData.GetData();
            InGameData.setPlayerPrefsAvailable(1);
            InGameData.setPlayerDataIn(1);
            Debug.Log("sign up");
            InGameData.setPlayerPrefLoogedin(1);

        }
        else
        {
            Debug.Log("login ");
            // A known account on a device without the IsAlreadyInstalled flag is treated as a
            // reinstall and restored from the server.
            if (!InGameData.isAlreadyInstalled())
            {
                Debug.Log("reinstall game and 1 time");
                // The callback runs when the fetch completes; setOnlineData saves the server
                // values locally, then GetData reloads them.
                DatabaseManager.sharedInstance.GetMyPlayer((Player onlinedata) =>
                {
                    Debug.Log("get data from online " + onlinedata.charcterBundle);
                    InGameData.setOnlineData(onlinedata.ispremium, onlinedata.cookies, onlinedata.crystals, onlinedata.magnet, onlinedata.shield, onlinedata.thunder, onlinedata.charcterBundle);
                    InGameData.GetData();
                    InGameData.setPlayerPrefLoogedin(1);
                    InGameData.setPlayerPrefsAvailable(1);
                });
                // Set immediately, before the fetch callback has run.
                InGameData.setPlayerDataIn(1);
            }
            else
            {
                Debug.Log("already in device regular playing get data from player prefs ");
                InGameData.FirstPlay(1);
                InGameData.GetData();
                InGameData.setPlayerPrefLoogedin(1);
            }
        }
    }
    public void ShowLeaderBoard()
    {
        // Authenticates again, then reports highscore; the leaderboard UI opens only if the report
        // succeeded.
        Social.localUser.Authenticate((bool success) => {
            // handle success or failure
            if (success)
            {
                Social.ReportScore(InGameData.highscore, "YOUR_LEADERBOARD_ID", (bool reported) =>
                {
                    // handle success or failure
                    if (reported)
                    {
                        Social.ShowLeaderboardUI();
                    }
                });
            }
        });
    }


}
