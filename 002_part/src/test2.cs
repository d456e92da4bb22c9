/*
 * Times the cost of reparenting transforms with the profiler. Start makes two parents with 1000
 * children each and 1000 root-level transforms kept in trs. Each Update flips mode and moves all
 * of trs inside a sample named for that mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test2 : UnityEngine.MonoBehaviour
{
    Transform parent, parent2;
    bool mode;
    List<Transform> trs = new List<Transform>();
    bool useNull;
    public void Start()
    {

        parent = new GameObject("test").transform;
        parent2 = new GameObject("test2").transform;

        for (int i = 0; i < 1000; i++)
        {
            var t = new GameObject().transform;
            t.SetParent(parent);

            var t2 = new GameObject().transform;
            t2.SetParent(parent2);

            var t3 = new GameObject();

            trs.Add(new GameObject().transform);
        }


        

    }
    public void Update()
    {
        mode = !mode;

        UnityEngine.Profiling.Profiler.BeginSample(mode ? "mode1" : "mode2");

        foreach (var item in trs)
        {
            // When mode is true, trs goes to parent2, or to the scene root if useNull is set; when
            // mode is false, it goes to parent.
            item.SetParent(mode ? (useNull ? null : parent2) : parent);
        }

        UnityEngine.Profiling.Profiler.EndSample();


        
    }

    void OnGUI()
    {
        // The toggle is read on every GUI pass, and the next Update uses the new value.
        this.useNull = GUILayout.Toggle(useNull, "useNull");
    }
}
