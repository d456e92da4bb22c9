/*
 * Wraps the object's PhotonView for networked components. Remote calls go by the delegate's method
 * name, are counted in the shared static rpcCount, and reach all players unless a player is
 * joining. When Photon reports a new player, joining is set around the overridable OnPlConnected,
 * so any CallRPC made inside it reaches only the newcomer. CallRPC2 always targets the one given
 * player.
 */
using System;

public class bsNetwork : bs
{
    // While a joining player is being synced, the calls go to that player only.
    static PhotonPlayer joining;
    public virtual void Awake()
    {
    }
    public virtual void OnDestroy()
    {
    }
    public virtual void OnInspectorGUI()
    {
    }
    public virtual void OnPlConnected(PhotonPlayer photonPlayer)
    {
    }
    void Send(string rpc, params object[] args)
    {
        rpcCount++;
        if (joining != null)
            photonView.RPC(rpc, joining, args);
        else
            photonView.RPC(rpc, PhotonTargets.All, args);
    }
    public void CallRPC(Action rpc)
    {
        // Send uses the delegate's Method.Name, so pass the RPC method itself; a lambda would
        // carry another name.
        Send(rpc.Method.Name);
    }
    public void CallRPC<T1, T2, T3, T4>(Action<T1, T2, T3, T4> rpc, T1 a1, T2 a2, T3 a3, T4 a4)
    {
        Send(rpc.Method.Name, a1, a2, a3, a4);
    }
    public void CallRPC<T1, T2, T3>(Action<T1, T2, T3> rpc, T1 a1, T2 a2, T3 a3)
    {
        Send(rpc.Method.Name, a1, a2, a3);
    }
    public void CallRPC<T1, T2>(Action<T1, T2> rpc, T1 a1, T2 a2)
    {
        Send(rpc.Method.Name, a1, a2);
    }
    public void CallRPC<T1>(Action<T1> rpc, T1 a1)
    {
        Send(rpc.Method.Name, a1);
    }
    public void CallRPC2<T1, T2, T3>(Action<T1, T2, T3> rpc, PhotonPlayer target, T1 a1, T2 a2, T3 a3)
    {
        rpcCount++;
        photonView.RPC(rpc.Method.Name, target, a1, a2, a3);
    }
    void OnPhotonPlayerConnected(PhotonPlayer photonPlayer)
    {
        joining = photonPlayer;
        OnPlConnected(photonPlayer);
        joining = null;
    }
    public bool IsMine => owner == PhotonNetwork.player;
    /// <summary>
    /// GetPing is in milliseconds: 120 becomes 0.12 seconds.
    /// </summary>
    public float messagePing => PhotonNetwork.GetPing() / 1000f;
    public int viewId { get { return photonView.viewID; } set { photonView.viewID = value; } }
    /// <summary>
    /// With no room, or no room player whose ID matches ownerId, the local player counts as owner,
    /// so IsMine is then true.
    /// </summary>
    public PhotonPlayer owner => PhotonNetwork.room?.players.Find(a => a.ID == photonView.ownerId) ?? PhotonNetwork.player;
    public PhotonView photonView => GetComponent<PhotonView>();
    public static int rpcCount { get; set; }
}
