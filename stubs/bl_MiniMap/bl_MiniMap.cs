// Stand-in for the bl_MiniMap asset: items are GameObjects that follow a target and carry an icon and text.
using System;
using UnityEngine;

public class bl_IconItem : MonoBehaviour
{
    public void SetText(string text)
    {
        throw new NotImplementedException();
    }
}

public class bl_MiniMap
{
    public bl_MiniMapItem CreateNewItem(bl_MiniMapItemInfo item)
    {
        throw new NotImplementedException();
    }
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void SetIcon(Sprite ico)
    {
        throw new NotImplementedException();
    }
    public bl_IconItem icon { get; set; }
    public Transform Target { get; set; }
    public Transform target2 { get; set; }
}

public class bl_MiniMapItemInfo
{
    public bl_MiniMapItemInfo(Vector3 position)
    {
        throw new NotImplementedException();
    }
    public Color Color { get; set; }
    public float Size { get; set; }
}
