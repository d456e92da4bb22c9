using System;
using UnityEngine;
using WebApplication4;

public partial class PhotonPlayer
{
    public float GetKd(GameType gameType)
    {
        throw new NotImplementedException();
    }
    public void UpdateValues(bool b = true)
    {
        throw new NotImplementedException();
    }
    public bool mute { get; set; }
    public GameObject GameObject => throw new NotImplementedException();
    public Player pl { get; set; }
    public PlayerStats stats { get; } = new PlayerStats();
    public PlayerStatsHost statsHost { get; } = new PlayerStatsHost();
    public string playerName => throw new NotImplementedException();
}
