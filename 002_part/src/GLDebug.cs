using System;

public static class GLDebug
{
    public static void RegisterPreUpdate(Action preUpdate)
    {
        throw new NotImplementedException();
    }
}
