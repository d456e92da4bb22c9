using UnityEngine;

public class Grenade : GunBase
{
    public AudioClip grenadeHit;
    public AudioClip SoundExpl2;
    public float damage;
    public float range;
    public float time;
}
