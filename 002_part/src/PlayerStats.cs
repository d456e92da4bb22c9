/*
 * The saved player profile, which PhotonPlayer stores as JSON in PlayerPrefs.
 */
using System.Collections.Generic;

public class PlayerStats
{
    public bool android;
    /// <summary>
    /// Four fresh entries, which GetKd indexes by casting GameType to int.
    /// </summary>
    public GameStats[] games = System.Array.ConvertAll(new GameStats[4], a => new GameStats());
    public int playCount;
    public int totalMoney;
    public int version;
    public List<Friend> friends = new List<Friend>();
    public string clan;
    public string deviceId;
    public string email = "";
    public string name = "";
}
