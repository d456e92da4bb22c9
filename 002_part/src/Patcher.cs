using System;

public static class Patcher
{
    public static void EnableMethodLog()
    {
        throw new NotImplementedException();
    }
}
