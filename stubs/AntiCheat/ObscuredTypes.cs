// Stand-in for the Anti-Cheat Toolkit obscured types: plain value holders, no obscuring.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat
    {
        public float value;
        public static implicit operator float(ObscuredFloat value) => value.value;
        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat { value = value };
        public override string ToString() => value.ToString();
    }

    public struct ObscuredInt
    {
        public int value;
        public static implicit operator int(ObscuredInt value) => value.value;
        public static implicit operator ObscuredInt(int value) => new ObscuredInt { value = value };
        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// Unlike the toolkit's type, this one has no ToString of its own, so it prints its type name.
    /// </summary>
    public struct ObscuredVector3
    {
        Vector3 value;
        public static implicit operator ObscuredVector3(Vector3 value) => new ObscuredVector3 { value = value };
        public static implicit operator Vector3(ObscuredVector3 value) => value.value;
    }
}
