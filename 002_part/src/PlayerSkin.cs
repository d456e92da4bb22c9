/*
 * Settings for a character model (animation curves, crouching, teams, renderer caches) with a
 * switch between animation and ragdoll physics.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkin : bs
{
    public AnimationCurve animCrouchFactorCurve;
    public AnimationCurve animWalkFactorCurve;
    public AnimatorControllerParameter[] AnimatorParameters;
    public bool canCrouch;
    public bool disabled;
    public bool oneDirectionZombie;
    public float hitSlowDown;
    public int playerClassId;
    public List<Renderer> renderers = new List<Renderer>();
    public TeamEnum[] teams;
    public Transform headTransform;
    public TransformCache transformCache;
    public TransformCache transformCacheOutline;
    public Vector3 tpsRotationOffset;
    public void SetRagdoll(bool enable)
    {
        // Ragdoll on stops the animator and makes every child Rigidbody non-kinematic, so physics
        // moves the bones; off reverses both.
        animator.enabled = !enable;
        foreach (var r in GetComponentsInChildren<Rigidbody>())
            r.isKinematic = !enable;
    }
}
