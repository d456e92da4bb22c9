/*
 * A global registry that each VarParse2 joins when it is constructed.
 */
using System.Collections.Generic;

public class VarParse
{
    public static List<object> varParses { get; } = new List<object>();
}
