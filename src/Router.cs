/// <summary>
/// Looks a signing-up player up in the online database; Leaderboard.ChcekIsLogIn waits on the answer.
/// </summary>
public class Router
{
    public static void playerSignUp(string uid)
    {
        Leaderboard.islogin = OnlineDatabase.Read(uid) != null;
        Leaderboard.nowGoFurthur = true;
    }
}
