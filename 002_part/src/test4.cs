using System.Diagnostics;
using UnityEngine;
using Photon;
using Debug = UnityEngine.Debug;
using Default;


public class Test4 : MonoBehaviour
{
    void Start()
    {
        
    }

    

    /// <summary>
    /// Logs the number passed in to the Unity console.
    /// </summary>
    void Result(int a) {
        Debug.Log(a);
    }

}
