using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using WebApplication4;

public class RoomSettings
{
    public RoomSettings()
    {
    }
    public bool enableZombies;
    public bool privateRoom;
    public bool randomBuyWeapons;
    public bool randomZonePlacement;
    public bool useDefaultCamera;
    public float recoilFactor;
    public GameType gameType;
    public int maxPlayers;
    public int mpVersion;
    public int nextRoundMoney;
    public int startMoney;
    public int version;
    public List<Bundle> assetBunddles = new List<Bundle>();
    public List<MapStat> mapMods = new List<MapStat>();
    public MapOption mapOptions;
    public MapStat map = new MapStat();
    public ObscuredFloat autoAimX;
    public ObscuredFloat autoAimY;
    public string country;
}
