/*
 * An empty component used as the parent for generated face objects.
 */
using UnityEngine;

public class bs_mesh : MonoBehaviour
{
}
