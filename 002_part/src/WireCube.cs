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
        // CreatePrimitive also adds a cube object to the scene: only its mesh is kept.
        if (!cube)
        {
            var primitive = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube = primitive.GetComponent<MeshFilter>().sharedMesh;
            DestroyImmediate(primitive);
        }
    }
    void OnDrawGizmos()
    {
        Gizmos.DrawWireMesh(cube, pos, rot, transform.lossyScale);
    }


}
