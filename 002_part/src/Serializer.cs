using System;

public static class Serializer
{
    public static T DeepClone<T>(T obj)
    {
        throw new NotImplementedException();
    }
    public static void FillObject(string json, object target)
    {
        throw new NotImplementedException();
    }
    public static void InvokeConstructor()
    {
        // Unity's hook for constructor work deferred to the GUI pass; nothing here defers any.
    }
}
