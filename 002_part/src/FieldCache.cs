/*
 * Bundles a reflected field with its FieldAtr, a key and a value.
 */
using System.Reflection;

public class FieldCache
{
    public FieldInfo field;
    public FieldAtr atr;
    public string key;
    public object value;
}
