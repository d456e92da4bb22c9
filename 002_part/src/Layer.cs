public static class Layer
{
    // Level geometry sits on the Default layer; 5 is Unity's built-in UI layer.
    public static int levelMask => 1 << 0;
    public static int ui => 5;
}
