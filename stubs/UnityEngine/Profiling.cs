// Stand-in for the Unity engine: Profiling.
using System;

namespace UnityEngine.Profiling;

public static class Profiler
{
    public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
    public static void BeginSample(string name) { }
    public static void EndSample() { }
}
