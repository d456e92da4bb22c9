// Stand-in for Photon PUN (classic) and its server.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
    }

    public class Hashtable : Dictionary<object, object>
    {
    }

    public class TrafficStats
    {
        // Nothing goes over a wire here.
        public int ReliableCommandCount { get; }
        public int TotalPacketBytes { get; }
    }
}
