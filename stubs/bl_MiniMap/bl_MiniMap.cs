// Stand-in for the bl_MiniMap asset: items are GameObjects that follow a target and carry an icon and text.
using UnityEngine;

public class bl_IconItem : MonoBehaviour
{
    public string text;
    public void SetText(string text)
    {
        this.text = text;
    }
}

public class bl_MiniMap
{
    public bl_MiniMapItem CreateNewItem(bl_MiniMapItemInfo item)
    {
        var target = new GameObject("MiniMapTarget").transform;
        target.position = item.Position;
        var m = new GameObject("MiniMapItem").AddComponent<bl_MiniMapItem>();
        m.info = item;
        m.Target = target;
        return m;
    }
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bl_MiniMapItemInfo info;
    public Sprite sprite;
    void Awake()
    {
        icon = icon ?? gameObject.AddComponent<bl_IconItem>();
    }
    void Update()
    {
        if (Target) transform.position = Target.position;
    }
    public void SetIcon(Sprite ico)
    {
        sprite = ico;
    }
    public bl_IconItem icon { get; set; }
    public Transform Target { get; set; }
    public Transform target2 { get; set; }
}

public class bl_MiniMapItemInfo
{
    public bl_MiniMapItemInfo(Vector3 position)
    {
        Position = position;
    }
    public Vector3 Position;
    public Color Color { get; set; }
    public float Size { get; set; }
}
