using System;
using UnityEngine;
using WebApplication4;

public partial class PhotonPlayer
{
    // Kills for each death in that game type.
    public float GetKd(GameType gameType)
    {
        var g = stats.games?[(int)gameType];
        return g == null ? 0 : (float)g.kills.count / Mathf.Max(1, g.deaths.count);
    }
    bool loaded;
    // The local player's first call loads the saved stats; later calls save them.
    public void UpdateValues(bool b = true)
    {
        if (!IsLocal) return;
        if (!loaded && PlayerPrefs.HasKey("stats"))
            Serializer.FillObject(PlayerPrefs.GetString("stats"), statsHost);
        else if (loaded)
            PlayerPrefs.SetString("stats", fastJSON.JSON.ToJSON(statsHost));
        loaded = true;
    }
    public bool mute { get; set; }
    public GameObject GameObject => pl ? pl.gameObject : null;
    public Player pl { get; set; }
    public PlayerStats stats => statsHost.stats;
    public PlayerStatsHost statsHost { get; } = new PlayerStatsHost { stats = new PlayerStats() };
    public string playerName => string.IsNullOrEmpty(stats.name) ? NickName : stats.name;
}
