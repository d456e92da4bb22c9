using System.Collections.Generic;

public class PlayerStats
{
    public bool android;
    public GameStats[] games;
    public int playCount;
    public int totalMoney;
    public int version;
    public List<Friend> friends;
    public string clan;
    public string deviceId;
    public string email;
    public string name;
}
