using System;
using System.Collections.Generic;

namespace VarSerialization
{
    public class SubsetList<T>
    {
        public SubsetList(Func<IEnumerable<T>> source)
    {
        throw new NotImplementedException();
    }
    }
}
