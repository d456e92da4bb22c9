/*
 * Per-class movement, sound, icon and weapon settings for a player, with physics and life values
 * held as anti-cheat obscured types.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerClass
{
    public AnimationCurve weightCurve;
    public AudioClip dieSound;
    public AudioClip fallSound;
    public AudioClip headShootSound;
    public AudioClip hitSound;
    public AudioClip walkSound;
    public bool EnableRun;
    public bool flying;
    public bool zombie;
    public float jump;
    public float walkSpeed;
    public int id;
    public ObscuredFloat ClimbFriction;
    public ObscuredFloat fallDamageFactor;
    public ObscuredFloat gravity;
    public ObscuredFloat q3Decline;
    public ObscuredFloat q3minVel;
    public ObscuredFloat q3Speed;
    public ObscuredFloat weightMultiplyer;
    public ObscuredInt playerLife;
    public Sprite aliveIcon;
    public Sprite deadIcon;
    public WeaponGroup[] weaponGroups;
    public float GetCurveValue(float velocity, AnimationCurve curve, bool crouch)
    {
        // The speed is normalized to walk speed, then divided again by the crouch factor when
        // crouching. For example, velocity 6 and walkSpeed 4 while standing evaluates the curve at
        // 1.5.
        return curve.Evaluate(velocity / walkSpeed / (crouch ? Player.crouchSpeedFactor : 1));
    }
}
