// Stand-in for the Unity engine: UI.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : Behaviour
{
    public UnityEvent onClick = new();
}

public class Image : Behaviour
{
    public Color color { get; set; }
}

public class Text : Behaviour
{
    public string text { get; set; }
}
