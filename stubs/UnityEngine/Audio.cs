// Stand-in for the Unity engine: Audio.

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool spatialize { get; set; }
    }
}
