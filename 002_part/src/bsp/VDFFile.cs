using System;

namespace bsp
{
    public class VDFFile
    {
        public VDFFile()
    {
        throw new NotImplementedException();
    }
    }
}
