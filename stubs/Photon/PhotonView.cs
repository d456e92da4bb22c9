// Stand-in for Photon PUN (classic) and its server.
using System.Linq;
using System.Reflection;
using UnityEngine;

public partial class PhotonView : Photon.MonoBehaviour
{
    public int ownerId;
    public int viewID { get; set; }

    // The [PunRPC] method of that name on this object's components runs here for all, and for one player only on
    // that player's side: a player that the start lets join has none, so that call is logged.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) => Call(methodName, parameters);
    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == PhotonNetwork.player) Call(methodName, parameters);
        else Debug.Log("RPC " + methodName + " to " + targetPlayer.NickName);
    }

    void Call(string name, object[] args)
    {
        foreach (var c in GetComponents<MonoBehaviour>())
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(a => a.Name == name && a.IsDefined(typeof(PunRPC), true));
                if (m == null) continue;
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + name + "\" marked with the [PunRPC] attribute");
    }
}
