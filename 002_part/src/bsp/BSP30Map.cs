/*
 * A component on the map's root object that holds its submodels and entity parser.
 */
using UnityEngine;

namespace bsp
{
    public class BSP30Map : MonoBehaviour
    {
        public BSPSubModel[] modelsLump;
        public EntityParser entityLump;
    }
}
