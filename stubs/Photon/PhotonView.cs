// Stand-in for Photon PUN (classic) and its server.
using System.Linq;
using System.Reflection;
using UnityEngine;

public partial class PhotonView : Photon.MonoBehaviour
{
    public int ownerId;
    public int viewID { get; set; }

    // Every target is this process: the [PunRPC] method of that name on this object's components runs here.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) => Call(methodName, parameters);
    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters) => Call(methodName, parameters);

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
