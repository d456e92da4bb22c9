// Stand-in for the Unity engine: Animation.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Animation : Behaviour
{
    // holds no clips, so there is nothing to play
    public bool Play() => false;
    public void Rewind()
    {
    }
}

// A straight line between two keys, clamped outside them; an empty curve gives 0
public class AnimationCurve
{
    float t0, v0, t1, v1;
    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
        new() { t0 = timeStart, v0 = valueStart, t1 = timeEnd, v1 = valueEnd };
    public float Evaluate(float time) => t1 == t0 ? v0 : Mathf.Lerp(v0, v1, (time - t0) / (t1 - t0));
}

public class Animator : Behaviour
{
    /// <summary>
    /// Takes any id, with no controller behind it; Unity warns when a parameter does not exist.
    /// </summary>
    readonly Dictionary<int, object> parameters = new();
    AnimatorStateInfo state;
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
    public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
    /// <summary>
    /// Throws here, where Unity reports whether the layer has that state.
    /// </summary>
    public bool HasState(int layerIndex, int stateID)
    {
        throw new NotImplementedException();
    }
    public bool IsInTransition(int layerIndex) => false;
    public float GetFloat(int id) => parameters.TryGetValue(id, out var v) ? (float)v : 0;
    public static int StringToHash(string name)
    {
        int h = -2128831035;
        foreach (char c in name) h = (h ^ c) * 16777619;
        return h;
    }
    /// <summary>
    /// Jumps to the state at once and ignores the duration, so IsInTransition stays false; Unity
    /// blends over that time.
    /// </summary>
    public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) =>
        Play(StringToHash(stateName), layer, float.IsNegativeInfinity(normalizedTimeOffset) ? 0 : normalizedTimeOffset);
    public void Play(int stateNameHash, int layer, float normalizedTime) =>
        state = new AnimatorStateInfo { fullPathHash = stateNameHash, normalizedTime = normalizedTime };
    public void SetBool(int id, bool value) => parameters[id] = value;
    public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
    public void SetFloat(int id, float value) => parameters[id] = value;
    public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
    public void SetLookAtPosition(Vector3 lookAtPosition)
    {
    }
    public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
    {
    }
    public void SetTrigger(int id) => parameters[id] = true;
    public AnimatorCullingMode cullingMode { get; set; }
    public AnimatorUpdateMode updateMode { get; set; }
    /// <summary>
    /// Throws here, where Unity gives the number of layers.
    /// </summary>
    public int layerCount => throw new NotImplementedException();
}

public class AnimatorControllerParameter
{
    public int nameHash => Animator.StringToHash(name);
    public string name { get; set; }
}

public enum AnimatorCullingMode
{
    AlwaysAnimate = 0,
    CullUpdateTransforms = 1,
}

public struct AnimatorStateInfo
{
    public float length { get; internal set; }
    public float normalizedTime { get; internal set; }
    public int fullPathHash { get; internal set; }
}

public enum AnimatorUpdateMode
{
    UnscaledTime = 2,
}

public enum HumanBodyBones
{
    Hips = 0,
    LeftUpperLeg = 1,
    RightUpperLeg = 2,
    LeftLowerLeg = 3,
    RightLowerLeg = 4,
    LeftFoot = 5,
    RightFoot = 6,
    Head = 10,
    LeftUpperArm = 13,
    RightUpperArm = 14,
    LeftLowerArm = 15,
    RightLowerArm = 16,
    LeftHand = 17,
    RightHand = 18,
}
