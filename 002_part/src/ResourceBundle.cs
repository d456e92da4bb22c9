/*
 * A component holding an array of root transforms set in the editor.
 */
using UnityEngine;

public class ResourceBundle : MonoBehaviour
{
    public Transform[] roots;
}
