/*
 * Shows or hides the child renderers of a GameObject, and cascades the same visibility to every
 * cache linked through Add.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TransformCache : MonoBehaviour
{
    List<Renderer> renderers;
    List<TransformCache> caches = new List<TransformCache>();
    bool m_visible = true;
    public void Add(TransformCache other)
    {
        caches.Add(other);
    }
    public bool active { get { return gameObject.activeInHierarchy; } set { gameObject.SetActive(value); } }
    public bool visible
    {
        get { return m_visible; }
        set
        {
            // Setting the same value again returns early, which also ends any loop between caches
            // linked to each other.
            if (m_visible == value)
                return;
            m_visible = value;
            // The renderer list is gathered on the first change and kept, so renderers added later
            // are not switched.
            foreach (var r in renderers ??= GetComponentsInChildren<Renderer>().ToList())
                r.gameObject.SetActive(value);
            foreach (var c in caches)
                c.visible = value;
        }
    }
}
