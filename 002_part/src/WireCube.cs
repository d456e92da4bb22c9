using UnityEngine;

/**
 * (DebugRenderのデバッグライン用やで。)
 * Creates a CUBE mesh on awake that can be used with Gizmos.DrawWireMesh
 * to draw a wire CUBE at this object's location/rotation and scale.
 */
[ExecuteInEditMode]
public class WireCube : bs
{
    Mesh cube;

    //UNITY_EDITORでしか使えないスクリプトをコンストラクタに書くとエラー。
    void Awake()
    {
        // Creates the mesh only once, since each CreatePrimitive call also adds a cube object to
        // the scene.
        if (!cube)
            cube = GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<MeshFilter>().sharedMesh;
    }
    void OnDrawGizmos()
    {
        Gizmos.DrawWireMesh(cube, pos, rot, transform.lossyScale);
    }


}
