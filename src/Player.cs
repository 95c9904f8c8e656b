/// <summary>
/// The player's record in the online database.
/// </summary>
[System.Serializable]
public class Player
{
    public string userid;
    public int ispremium;
    public int cookies;
    public int crystals;
    public int magnet;
    public int shield;
    public int thunder;
    public int charcterBundle;

    public Player(string userid, int ispremium, int cookies, int crystals, int magnet, int shield, int thunder, int charcterBundle)
    {
        this.userid = userid;
        this.ispremium = ispremium;
        this.cookies = cookies;
        this.crystals = crystals;
        this.magnet = magnet;
        this.shield = shield;
        this.thunder = thunder;
        this.charcterBundle = charcterBundle;
    }
}
