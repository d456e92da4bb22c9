// Stand-in for the Unity engine: Profiling.
using System;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetTotalAllocatedMemoryLong()
    {
        throw new NotImplementedException();
    }
        public static void BeginSample(string name)
    {
        throw new NotImplementedException();
    }
        public static void EndSample()
    {
        throw new NotImplementedException();
    }
    }
}
