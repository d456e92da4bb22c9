using ExitGames.Client.Photon;
using System.Linq;

// The game's part of a room: its settings travel in the room's properties, so a listed room has them too.
public partial class RoomInfo
{
    Map m_map;
    VarParse2 m_varParse;
    RoomSettings m_sets;

    public RoomInfo(string roomName)
    {
        Name = roomName;
        CustomProperties = new Hashtable();
    }
    public void SetRoomName(string name)
    {
        Name = name;
    }
    public bool IsMine { get; set; }
    public bool privateRoom { get => sets.privateRoom; set => sets.privateRoom = value; }
    public float averrageKd => players.Count == 0 ? 0 : players.Average(a => a.GetKd(sets.gameType));
    public Map Map => m_map ??= new Map { room = this };
    public RoomSettings sets => m_sets ??= CustomProperties.TryGetValue("sets", out var s) ? (RoomSettings)s : new RoomSettings();
    // Each update puts the settings (back) into the room's properties.
    public VarParse2 varParse => m_varParse ??= new VarParse2(sets, "room") { onUpdate = () => CustomProperties["sets"] = sets };
}
