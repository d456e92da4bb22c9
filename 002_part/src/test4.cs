/*
 * A MonoBehaviour with an empty Start and a Result method that logs its integer argument.
 */
using System.Diagnostics;
using UnityEngine;
using Photon;
using Debug = UnityEngine.Debug;


public class Test4 : UnityEngine.MonoBehaviour
{
    void Start()
    {
        
    }

    

    void Result(int a) {
        Debug.Log(a);
    }

}
