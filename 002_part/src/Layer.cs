using System;

public static class Layer
{
    public static int levelMask => throw new NotImplementedException();
    public static int ui => throw new NotImplementedException();
}
