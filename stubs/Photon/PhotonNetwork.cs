// Stand-in for Photon PUN (classic) and its server.
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;

public class AuthenticationValues
{
    public AuthenticationValues(string userId)
    {
        throw new NotImplementedException();
    }
}

public enum ClientState
{
    PeerCreated = 2,
}

public enum CloudRegionCode
{
    none = 4,
}

public enum ConnectionState
{
    Disconnected = 0,
}

public enum DisconnectCause
{
}

public class FriendInfo
{
    public bool IsInRoom => throw new NotImplementedException();
    public string Room { get; set; }
    public string UserId { get; set; }
}

public class NetworkingPeer
{
    public static bool UsePrefabCache;
    public bool TrafficStatsEnabled { get; set; }
    public int DisconnectTimeout { get; set; }
    public TrafficStats TrafficStatsOutgoing => throw new NotImplementedException();
}

public struct PhotonMessageInfo
{
    public double timestamp => throw new NotImplementedException();
}

public static class PhotonNetwork
{
    public static float BackgroundTimeout;
    public static List<int> manuallyAllocatedViewIds;
    public static NetworkingPeer networkingPeer;
    public static ServerSettings PhotonServerSettings;
    public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
    {
        throw new NotImplementedException();
    }
    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        throw new NotImplementedException();
    }
    public static bool ConnectUsingSettings(string gameVersion)
    {
        throw new NotImplementedException();
    }
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        throw new NotImplementedException();
    }
    public static bool FindFriends(string[] friendsToFind)
    {
        throw new NotImplementedException();
    }
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        throw new NotImplementedException();
    }
    public static int AllocateViewID()
    {
        throw new NotImplementedException();
    }
    public static int GetPing()
    {
        throw new NotImplementedException();
    }
    public static RoomInfo[] GetRoomList()
    {
        throw new NotImplementedException();
    }
    public static void DestroyAll()
    {
        throw new NotImplementedException();
    }
    public static AuthenticationValues AuthValues { get; set; }
    public static bool connectedAndReady => throw new NotImplementedException();
    public static bool isMessageQueueRunning { get; set; }
    public static bool offlineMode { get; set; }
    public static ClientState connectionStateDetailed => throw new NotImplementedException();
    public static ConnectionState connectionState => throw new NotImplementedException();
    public static double time => throw new NotImplementedException();
    public static List<FriendInfo> Friends => throw new NotImplementedException();
    public static PhotonPlayer player => throw new NotImplementedException();
    public static string playerName { get; set; }
}

public class PunRPC : System.Attribute
{
    public PunRPC()
    {
        throw new NotImplementedException();
    }
}

public class RoomOptions
{
    public RoomOptions()
    {
        throw new NotImplementedException();
    }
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
    public static readonly TypedLobby Default;
}
