/*
 * Every three seconds of real time, samples total allocated memory scaled by 1.024e6 and logs a
 * warning when it rose by more than 500 since the previous sample; runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MemCheck : Photon.MonoBehaviour
{
    private float lastCheck;
    private float mem;
    private float oldMem;
    private void Update()
    {
        if (Time.realtimeSinceStartup - lastCheck > 3f)
        {
            {
                mem = UnityEngine.Profiling.Profiler.GetTotalAllocatedMemoryLong() / 1.024e6f;
                if (mem - oldMem > 500f) Debug.LogWarning("Memory increased by " + (mem - oldMem));
                // The baseline moves each sample, so only growth between consecutive checks is
                // reported.
                oldMem = mem;
                lastCheck = Time.realtimeSinceStartup;
            }
        }
    }
}
