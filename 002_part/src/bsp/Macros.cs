using System;
using System.Collections.Generic;

namespace bsp
{
    public static class Macros
    {
        public static IEnumerable<string> GetAllScenePaths(byte[] bsp)
    {
        throw new NotImplementedException();
    }
    }
}
