/*
 * Turns the physQuality preference into a physics timestep and a force scale.
 */
using UnityEngine;

public class AutoQuality : GameTypes
{
    public static float forceFix
    {
        get
        {
            // Scale relative to 0.02, so a 0.04 step gives 0.5.
            return 0.02f / Time.fixedDeltaTime;
        }
    }

    public static float getFixedDelta
    {
        // 2 gives 0.02, 1 gives 0.04, anything else 0.07.
        get { return bs._Loader.loaderPrefs.physQuality == 2 ? 0.02f : bs._Loader.loaderPrefs.physQuality == 1 ? 0.04f : 0.07f; }
    }
}
