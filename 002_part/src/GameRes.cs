/*
 * Holds the game's sound clips, decal prefabs and icon names.
 */
using UnityEngine;

public class GameRes
{
    public AudioClip headShotAnouncher;
    public AudioClip spraySound;
    public AudioClip[] multiKillSounds;
    public GameObject BloodDecal;
    public GameObject ExpDecal;
    public GameObject SprayPrefab;
    public string headshotIcon;
    public string skullIcon;
    /// <summary>
    /// Makes a source fully 3D with linear falloff, so its volume drops evenly with distance.
    /// </summary>
    public static void SetupAudioCurve(AudioSource audioSource)
    {
        audioSource.spatialBlend = 1;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
    }
}
