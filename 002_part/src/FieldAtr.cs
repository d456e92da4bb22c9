using System;

public class FieldAtr : System.Attribute
{
    public FieldAtr()
    {
        throw new NotImplementedException();
    }
    public bool dontDraw;
    public bool readOnly;
    public bool recursive;
    public bool save;
}
