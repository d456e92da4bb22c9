/*
 * The type of BSPModel.AndroidPVSFile, with a Load method that takes a path and a file name.
 */
using System;

namespace bsp
{
    public class PVSFile
    {
        public PVSFile()
        {
            throw new NotImplementedException();
        }
        public object Load(string path, string fileName)
        {
            throw new NotImplementedException();
        }
    }
}
