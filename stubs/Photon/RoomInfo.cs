// Stand-in for Photon PUN (classic) and its server.
using ExitGames.Client.Photon;
using System.Collections.Generic;

public partial class RoomInfo
{
    public byte MaxPlayers { get; internal set; }
    public Hashtable CustomProperties { get; set; }
    /// <summary>
    /// A live count here, not Photon's last room list value.
    /// </summary>
    public int PlayerCount => players.Count;
    public string Name { get; internal set; }
    internal List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal string[] lobbyProps;
}
