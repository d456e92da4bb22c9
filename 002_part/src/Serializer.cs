using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

public static class Serializer
{
    // Fields only, as Unity serializes.
    public static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { t =>
        {
            foreach (var p in t.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList()) t.Properties.Remove(p);
        } } } };
    public static T DeepClone<T>(T obj)
    {
        return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(obj, options), options);
    }
    // Sets the members the json names on target; the others keep their values.
    public static void FillObject(string json, object target)
    {
        var o = new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = new DefaultJsonTypeInfoResolver
            { Modifiers = { t => { if (t.Type == target.GetType()) t.CreateObject = () => target; } } } };
        JsonSerializer.Deserialize(json, target.GetType(), o);
    }
    public static void InvokeConstructor()
    {
        // Unity's hook for constructor work deferred to the GUI pass; nothing here defers any.
    }
}
