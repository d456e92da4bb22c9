// Stand-in for Photon PUN (classic) and its server.
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AuthenticationValues
{
    public AuthenticationValues(string userId)
    {
        UserId = userId;
    }
    public string UserId { get; set; }
}

public enum ClientState
{
    PeerCreated = 2,
    ConnectingToMasterserver,
    ConnectedToMaster,
    JoinedLobby,
    Joining,
    Joined,
}

public enum CloudRegionCode
{
    eu = 0,
    us = 1,
    asia = 2,
    jp = 3,
    none = 4,
    au = 5,
    usw = 6,
    sa = 7,
    cae = 8,
    kr = 9,
    @in = 10,
    ru = 11,
    rue = 12,
}

public enum ConnectionState
{
    Disconnected = 0,
    Connecting,
    Connected,
}

public enum DisconnectCause
{
    InvalidAuthentication = 32767,
}

public class FriendInfo
{
    public bool IsInRoom => !string.IsNullOrEmpty(Room);
    public string Room { get; set; }
    public string UserId { get; set; }
}

public class NetworkingPeer
{
    public static bool UsePrefabCache;
    public bool TrafficStatsEnabled { get; set; }
    public int DisconnectTimeout { get; set; }
    public TrafficStats TrafficStatsOutgoing { get; } = new TrafficStats();
}

public struct PhotonMessageInfo
{
    public PhotonMessageInfo(double timestamp)
    {
        this.timestamp = timestamp;
    }
    public double timestamp { get; }
}

// The client API and, behind it, the in-process server: its rooms and the players in them.
public static class PhotonNetwork
{
    /// <summary>
    /// Nothing reads this here; Photon drops the connection once the app has been in the background
    /// that many seconds.
    /// </summary>
    public static float BackgroundTimeout;
    public static List<int> manuallyAllocatedViewIds = new List<int>();
    public static NetworkingPeer networkingPeer = new NetworkingPeer();
    public static ServerSettings PhotonServerSettings = new ServerSettings();
    static Dictionary<string, RoomInfo> rooms = new Dictionary<string, RoomInfo>();
    static RoomInfo inRoom;
    public static RoomInfo room => inRoom;
    static ClientState state = ClientState.PeerCreated;
    static List<Action> later = new List<Action>();
    static int lastId = 1, lastViewId;
    static bool offline;

    static PhotonNetwork()
    {
        Engine.beforeFrame += () =>
        {
            var a = later.ToArray();
            later.Clear();
            foreach (var x in a)
                try { x(); }
                catch (Exception e) { Debug.LogException(e); }
        };
    }

    static void Send(string message, params object[] args) => later.Add(() => Engine.SendToAll(message, args));

    static bool Connect()
    {
        if (offline || state != ClientState.PeerCreated) return false;
        state = ClientState.ConnectingToMasterserver;
        // The server turns away a client with no app id.
        if (string.IsNullOrEmpty(PhotonServerSettings.AppID))
        {
            later.Add(() => state = ClientState.PeerCreated);
            Send("OnConnectionFail", DisconnectCause.InvalidAuthentication);
            return true;
        }
        later.Add(() => state = ClientState.JoinedLobby);
        Send("OnJoinedLobby");
        Send("OnReceivedRoomListUpdate");
        return true;
    }
    /// <summary>
    /// All three ignore their arguments and check only PhotonServerSettings.AppID, so
    /// ConnectToMaster's own appID counts for nothing here, unlike Photon.
    /// </summary>
    public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion) => Connect();
    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion) => Connect();
    public static bool ConnectUsingSettings(string gameVersion) => Connect();

    /// <summary>
    /// The lobby argument is ignored, and every room goes into one list.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) => Enter(roomName, roomOptions, true, false);
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) => Enter(roomName, roomOptions, true, true);

    static bool Enter(string name, RoomOptions o, bool create, bool join)
    {
        if (!connectedAndReady || inRoom != null) return false;
        state = ClientState.Joining;
        later.Add(() =>
        {
            var r = offline ? null : rooms.GetValueOrDefault(name);
            var fail = r == null ? create ? null : "OnPhotonJoinRoomFailed"
                : !join ? "OnPhotonCreateRoomFailed"
                : r.MaxPlayers > 0 && r.PlayerCount >= r.MaxPlayers ? "OnPhotonJoinRoomFailed" : null;
            if (fail != null)
            {
                state = ClientState.JoinedLobby;
                Engine.SendToAll(fail, (object)new object[] { (short)(r == null ? 32758 : join ? 32765 : 32766), r == null ? "Game does not exist" : join ? "Game full" : "A game with the specified id already exist." });
                return;
            }
            if (r == null)
            {
                r = NewRoom(name, o);
                if (!offline) rooms[name] = r;
                Engine.SendToAll("OnCreatedRoom");
            }
            r.players.Add(player);
            inRoom = r;
            state = ClientState.Joined;
            Engine.SendToAll("OnJoinedRoom");
        });
        return true;
    }

    static RoomInfo NewRoom(string name, RoomOptions o) => new RoomInfo(name)
        { Name = name, MaxPlayers = o?.MaxPlayers ?? 0, CustomProperties = o?.CustomRoomProperties ?? new Hashtable(), lobbyProps = o?.CustomRoomPropertiesForLobby };

    public static bool LeaveRoom()
    {
        if (inRoom == null) return false;
        inRoom.players.Remove(player);
        if (!offline && inRoom.players.Count == 0) rooms.Remove(inRoom.Name);
        inRoom = null;
        Send("OnLeftRoom");
        if (offline) return true;
        state = ClientState.PeerCreated;
        return Connect();
    }

    // The start program's stand-in for a second client: a player joins the room this client is in, or
    // the named room on the server (made with the options, as that player's own room, when there is none).
    public static void JoinFakePlayer(string name, string roomName = null, RoomOptions o = null)
    {
        var r = roomName == null ? inRoom : rooms.GetValueOrDefault(roomName) ?? (rooms[roomName] = NewRoom(roomName, o));
        if (r == null) throw new InvalidOperationException("not in a room");
        var p = new PhotonPlayer(false, ++lastId, name);
        r.players.Add(p);
        if (r == inRoom) Send("OnPhotonPlayerConnected", p);
        else if (state == ClientState.JoinedLobby) Send("OnReceivedRoomListUpdate");
    }

    public static bool FindFriends(string[] friendsToFind)
    {
        if (state != ClientState.JoinedLobby) return false;
        later.Add(() =>
        {
            Friends = friendsToFind.Select(f => new FriendInfo { UserId = f, Room = rooms.Values.FirstOrDefault(r => r.players.Any(p => p.NickName == f))?.Name }).ToList();
            Engine.SendToAll("OnUpdatedFriendList");
        });
        return true;
    }

    /// <summary>
    /// Counts up with no check for ids in use, so past 999 it runs into the next player's range;
    /// Photon looks for a free id instead.
    /// </summary>
    public static int AllocateViewID() => player.ID * 1000 + ++lastViewId;

    /// <summary>
    /// Always 0 here, where Photon gives the round trip time in milliseconds.
    /// </summary>
    public static int GetPing() => 0;

    public static RoomInfo[] GetRoomList() => rooms.Values.Select(r =>
    {
        var h = new Hashtable();
        foreach (var k in r.lobbyProps ?? new string[0])
            if (r.CustomProperties.TryGetValue(k, out var v)) h[k] = v;
        return new RoomInfo(r.Name) { Name = r.Name, MaxPlayers = r.MaxPlayers, players = r.players, CustomProperties = h };
    }).ToArray();

    public static void DestroyAll()
    {
        // Destroys every PhotonView's object on this client only; Photon's DestroyAll is for the
        // master client and removes them on all clients.
        foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType(typeof(PhotonView))) UnityEngine.Object.Destroy(v.gameObject);
    }
    public static AuthenticationValues AuthValues { get; set; }
    public static bool connectedAndReady => connectionStateDetailed is ClientState.ConnectedToMaster or ClientState.JoinedLobby or ClientState.Joined;
    /// <summary>
    /// Nothing reads this here: queued callbacks run each frame even when it is false, unlike
    /// Photon, which then holds back incoming messages.
    /// </summary>
    public static bool isMessageQueueRunning { get; set; } = true;
    public static bool offlineMode
    {
        get => offline;
        set
        {
            if (value && !offline) Send("OnConnectedToMaster");
            offline = value;
        }
    }
    public static ClientState connectionStateDetailed => !offline ? state : inRoom != null ? ClientState.Joined : ClientState.ConnectedToMaster;
    public static ConnectionState connectionState => connectionStateDetailed > ClientState.ConnectingToMasterserver ? ConnectionState.Connected
        : state == ClientState.ConnectingToMasterserver ? ConnectionState.Connecting : ConnectionState.Disconnected;
    /// <summary>
    /// Seconds of this machine's uptime, not Photon's server time shared by all clients.
    /// </summary>
    public static double time => Environment.TickCount64 / 1000d;
    public static List<FriendInfo> Friends { get; private set; }
    public static PhotonPlayer player { get; } = new PhotonPlayer(true, 1, "");
    public static string playerName { get => player.NickName; set => player.NickName = value; }
}

public class PunRPC : System.Attribute
{
}

public enum PhotonTargets
{
    All,
}

public class RoomOptions
{
    public byte MaxPlayers { get; set; }
    public Hashtable CustomRoomProperties { get; set; }
    public string[] CustomRoomPropertiesForLobby { get; set; }
}

public class ServerSettings
{
    public ConnectionProtocol Protocol;
    public string AppID;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}
