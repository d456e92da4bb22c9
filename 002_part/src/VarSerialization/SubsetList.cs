using System;
using System.Collections.Generic;

namespace VarSerialization
{
    // The items picked (this list) out of those the source gives when asked.
    public class SubsetList<T> : List<T>
    {
        public Func<IEnumerable<T>> source;

        public SubsetList(Func<IEnumerable<T>> source)
        {
            this.source = source;
        }
    }
}
