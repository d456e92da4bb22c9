// Stand-in for Photon PUN (classic) and its server.
using System;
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
        public int ReliableCommandCount => throw new NotImplementedException();
        public int TotalPacketBytes => throw new NotImplementedException();
    }
}
