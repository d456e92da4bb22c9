/*
 * Loads a prefab by child name from the game's resource bundles first, falling back to Unity's
 * Resources folder, and logs an error when neither yields it.
 */
using System.Linq;
using UnityEngine;

public static class Resources2
{
    public static T Load<T>(string PrefabName) where T : UnityEngine.Object
    {
        var found = Find(PrefabName);
        T F = !found ? Resources.Load<T>(PrefabName) : found.gameObject.GetComponent<T>();
        if(!F)
            Debug.LogError(PrefabName + " not found");
        return F;
    }

    static Transform Find(string PrefabName)
    {
        if(!bs._Game)
            return null;
        // Searches each bundle's roots and its own transform, then the game transform.
        // Transform.Find matches a direct child name or a slash path.
        var rb = bs._Game.resourceBundles.SelectMany(a => a.roots.Concat2(a.transform)).Concat2(bs._Game.transform).ToArray();
        var res = rb.Select(a => a.transform.Find(PrefabName)).FirstOrDefault(a => a != null);
        // An inactive child that is found gets activated before it is returned.
        if(res)
            res.gameObject.SetActive(true);
        return res;
    }

    public static GameObject Load2(string PrefabName)
    {
        var found = Find(PrefabName);
        var F = !found ? (GameObject)Resources.Load(PrefabName, typeof(GameObject)) : found.gameObject;
        if(!F)
            Debug.LogError(PrefabName + " not found");
        return F;
    }
}
