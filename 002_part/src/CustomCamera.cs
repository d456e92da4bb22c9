/*
 * A Unity component that holds a target Transform and no logic.
 */
using UnityEngine;

public class CustomCamera : MonoBehaviour
{
    public Transform target;
}
