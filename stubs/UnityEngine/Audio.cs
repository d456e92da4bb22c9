// Stand-in for the Unity engine: Audio (plays nothing).

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public enum AudioRolloffMode { Linear = 1 }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool spatialize { get; set; }
        public float spatialBlend { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }
}
