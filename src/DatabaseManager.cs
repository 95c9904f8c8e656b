using UnityEngine;

/// <summary>
/// Reads and writes the players' records in the online database. It is placed in the first scene
/// and stays, so sharedInstance is there in every scene.
/// </summary>
public class DatabaseManager : MonoBehaviour
{
    public static DatabaseManager sharedInstance;

    void Awake()
    {
        sharedInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void CreateNewPlayer(Player player, string uid)
    {
        OnlineDatabase.Write(uid, JsonUtility.ToJson(player));
    }

    public void UpdatePlayerData(Player player, string uid)
    {
        OnlineDatabase.Write(uid, JsonUtility.ToJson(player));
    }

    // Hands the signed-in player's record to the callback.
    public void GetMyPlayer(System.Action<Player> callback)
    {
        callback(JsonUtility.FromJson<Player>(OnlineDatabase.Read(Leaderboard.userid)));
    }
}
