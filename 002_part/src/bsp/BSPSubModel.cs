/*
 * One BSP model: its bounds, its centre, its origin and its range in BSPModel.faces.
 */
using UnityEngine;

namespace bsp
{
    public class BSPSubModel
    {
        public Bounds bounds;
        public int indexOfFirstFace;
        public int numberOfFaces;
        public Vector3 pos;
        public Vector3 vOrigin;
    }
}
