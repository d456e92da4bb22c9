using System;

public class FieldAtrEnd : System.Attribute
{
    public FieldAtrEnd()
    {
        throw new NotImplementedException();
    }
}
