/*
 * A component carrying one float, scopeFov, set in the editor.
 */
using UnityEngine;

public class Scope : MonoBehaviour
{
    public float scopeFov;
}
