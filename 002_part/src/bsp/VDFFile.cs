/*
 * A list of strings; MapConfig.InitMapConfig stores one as MapConfig.config.
 */
using System.Collections.Generic;

namespace bsp
{
    public class VDFFile
    {
        public List<string> info = new List<string>();
    }
}
