using System;

public class VarParse2
{
    public VarParse2(object target, string name)
    {
        throw new NotImplementedException();
    }
    public void DrawGui()
    {
        throw new NotImplementedException();
    }
    public void UpdateValues(bool b1 = false, bool b2 = false, bool b3 = false, bool syncPrefs = false)
    {
        throw new NotImplementedException();
    }
}
