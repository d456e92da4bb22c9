// Stand-in for Photon PUN (classic) and its server.
using ExitGames.Client.Photon;
using System;

public partial class RoomInfo
{
    public byte MaxPlayers => throw new NotImplementedException();
    public Hashtable CustomProperties { get; set; }
    public int PlayerCount => throw new NotImplementedException();
    public string Name => throw new NotImplementedException();
}
