using UnityEngine;

public class CustomCamera
{
    public Transform target;
}
