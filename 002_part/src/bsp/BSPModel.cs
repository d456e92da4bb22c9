using System;

namespace bsp
{
    public class BSPModel
    {
        public BSPModel(byte[] bytes)
    {
        throw new NotImplementedException();
    }
        public BSP30Map map;
        public static PVSFile AndroidPVSFile;
    }
}
