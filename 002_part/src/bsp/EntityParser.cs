using System;

namespace bsp
{
    public class EntityParser
    {
        public Entity ReadEntity()
    {
        throw new NotImplementedException();
    }
    }
}
