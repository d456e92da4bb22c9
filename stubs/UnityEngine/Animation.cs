// Stand-in for the Unity engine: Animation.
using System;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool Play()
    {
        throw new NotImplementedException();
    }
        public void Rewind()
    {
        throw new NotImplementedException();
    }
    }

    public class AnimationCurve
    {
        public float Evaluate(float time)
    {
        throw new NotImplementedException();
    }
    }

    public class Animator : Behaviour
    {
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        throw new NotImplementedException();
    }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
    {
        throw new NotImplementedException();
    }
        public bool HasState(int layerIndex, int stateID)
    {
        throw new NotImplementedException();
    }
        public bool IsInTransition(int layerIndex)
    {
        throw new NotImplementedException();
    }
        public float GetFloat(int id)
    {
        throw new NotImplementedException();
    }
        public static int StringToHash(string name)
    {
        throw new NotImplementedException();
    }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
    {
        throw new NotImplementedException();
    }
        public void Play(int stateNameHash, int layer, float normalizedTime)
    {
        throw new NotImplementedException();
    }
        public void SetBool(int id, bool value)
    {
        throw new NotImplementedException();
    }
        public void SetBool(string name, bool value)
    {
        throw new NotImplementedException();
    }
        public void SetFloat(int id, float value)
    {
        throw new NotImplementedException();
    }
        public void SetFloat(string name, float value)
    {
        throw new NotImplementedException();
    }
        public void SetLookAtPosition(Vector3 lookAtPosition)
    {
        throw new NotImplementedException();
    }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
    {
        throw new NotImplementedException();
    }
        public void SetTrigger(int id)
    {
        throw new NotImplementedException();
    }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public int layerCount => throw new NotImplementedException();
    }

    public class AnimatorControllerParameter
    {
        public int nameHash => throw new NotImplementedException();
        public string name => throw new NotImplementedException();
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
    }

    public struct AnimatorStateInfo
    {
        public float length => throw new NotImplementedException();
        public float normalizedTime => throw new NotImplementedException();
        public int fullPathHash => throw new NotImplementedException();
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
}
