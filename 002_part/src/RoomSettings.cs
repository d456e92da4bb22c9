/*
 * Room settings that travel to other players in the room's "sets" property: the map with its mods
 * and options, money, limits and aim values.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using WebApplication4;

public class RoomSettings
{
    public RoomSettings()
    {
    }
    // What the host sets in Server Settings, kept for the next room.
    [FieldAtrStart]
    public bool enableZombies;
    public bool privateRoom;
    public bool randomBuyWeapons;
    public bool randomZonePlacement;
    public bool useDefaultCamera;
    public float recoilFactor;
    /// <summary>
    /// This is the default when a new RoomSettings is made without a stored "sets" property.
    /// </summary>
    public int maxPlayers = 10;
    public int nextRoundMoney;
    public int startMoney;
    /// <summary>
    /// VarParse2 ends the start mark's reach at the field that carries this end mark.
    /// </summary>
    [FieldAtrEnd]
    public int mpVersion;
    public int version;
    /// <summary>
    /// This is read through map on every access, so it follows whichever map is assigned.
    /// </summary>
    public List<Bundle> assetBunddles => map.assetBunddles;
    public List<MapStat> mapMods = new List<MapStat>();
    public MapOption mapOptions;
    public MapStat map = new MapStat();
    public ObscuredFloat autoAimX;
    public ObscuredFloat autoAimY;
    public string country;
    // The game type is the map's.
    public GameType gameType { get => map.gameType; set => map.gameType = value; }
}
