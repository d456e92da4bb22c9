using System;

public class FieldAtrStart : FieldAtr
{
    public FieldAtrStart()
    {
        throw new NotImplementedException();
    }
}
