using System;
using System.Collections.Generic;

public class VarParse
{
    public static List<object> varParses => throw new NotImplementedException();
}
