// Stand-in for the Anti-Cheat Toolkit obscured types: plain value holders, no obscuring.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat
    {
        public static implicit operator float(ObscuredFloat value)
    {
        throw new NotImplementedException();
    }
        public static implicit operator ObscuredFloat(float value)
    {
        throw new NotImplementedException();
    }
    }

    public struct ObscuredInt
    {
        public static implicit operator int(ObscuredInt value)
    {
        throw new NotImplementedException();
    }
        public static implicit operator ObscuredInt(int value)
    {
        throw new NotImplementedException();
    }
    }

    public struct ObscuredVector3
    {
        public static implicit operator ObscuredVector3(Vector3 value)
    {
        throw new NotImplementedException();
    }
        public static implicit operator Vector3(ObscuredVector3 value)
    {
        throw new NotImplementedException();
    }
    }
}
