// Stand-in for the Unity engine: UI.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
    }

    public class Image : Behaviour
    {
        public Color color { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}
