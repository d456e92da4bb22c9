using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using VarSerialization;

// Draws and keeps the marked fields of an object: saved ones in PlayerPrefs under "name.field".
public class VarParse2
{
    object target;
    List<FieldCache> fields = new List<FieldCache>();
    bool loaded;

    public VarParse2(object target, string name)
    {
        this.target = target;
        VarParse.varParses.Add(this);
        foreach (var (f, atr) in Marked(target.GetType(), null))
            fields.Add(new FieldCache { field = f, atr = atr, key = name + "." + f.Name });
    }

    // The fields of t with their marks: a start or recursive mark marks the fields after it too;
    // given all, the unmarked ones come with it.
    static IEnumerable<(FieldInfo, FieldAtr)> Marked(Type t, FieldAtr all)
    {
        FieldAtr start = null;
        foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsDefined(typeof(FieldAtrEnd))) start = null;
            var atr = f.GetCustomAttribute<FieldAtr>();
            if (atr is FieldAtrStart || atr?.recursive == true) start = atr;
            if ((atr ?? start ?? all) != null) yield return (f, atr ?? start ?? all);
        }
    }

    public void DrawGui()
    {
        UpdateValues(true);
    }

    // Draws v under label n and returns it as edited; a recursive mark draws objects, lists and
    // dictionaries (a SubsetList's source) through their own fields and items.
    static object Draw(string n, Type t, object v, FieldAtr atr)
    {
        if (atr.readOnly)
            GuiClasses.Label(n + ": " + JsonSerializer.Serialize(v, t, Serializer.options));
        else if (t == typeof(bool))
            v = GUILayout.Toggle((bool)v, n);
        else if (t.IsEnum)
        {
            GuiClasses.Label(n);
            foreach (var e in Enum.GetValues(t))
                if (GUILayout.Toggle(Equals(e, v), e.ToString()) != Equals(e, v)) v = e;
        }
        else if (t == typeof(string))
            v = GuiClasses.TextField(n, (string)v);
        else if (!atr.recursive || t.IsValueType)
        {
            var s = GuiClasses.TextField(n, JsonSerializer.Serialize(v, t, Serializer.options));
            try { v = JsonSerializer.Deserialize(s, t, Serializer.options); }
            catch (JsonException) { }
        }
        else
        {
            GuiClasses.Label(n);
            var items = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(SubsetList<>) ? ((Delegate)t.GetField("source").GetValue(v)).DynamicInvoke() : v;
            if (items is IDictionary dict)
                foreach (var k in dict.Keys.Cast<object>().ToList())
                    dict[k] = Draw(k.ToString(), dict[k].GetType(), dict[k], atr);
            else if (items is IList l)
                for (int i = 0; i < l.Count; i++)
                    l[i] = Draw(i.ToString(), l[i].GetType(), l[i], atr);
            else
                foreach (var (f, a) in Marked(t, atr))
                    f.SetValue(v, Draw(f.Name, f.FieldType, f.GetValue(v), a));
        }
        return v;
    }

    // b1 draws the fields first; syncPrefs keeps unmarked-for-save fields in PlayerPrefs too;
    // onUpdate then hands the values on (a room's to its properties).
    public void UpdateValues(bool b1 = false, bool b2 = false, bool b3 = false, bool syncPrefs = false)
    {
        foreach (var c in fields)
            if (b1 && !c.atr.dontDraw)
                c.field.SetValue(target, Draw(c.field.Name, c.field.FieldType, c.field.GetValue(target), c.atr));
        // The first call loads the saved values; later calls save the changed ones. Both tell the
        // target which keys changed.
        foreach (var c in fields)
        {
            var save = c.atr.save || syncPrefs;
            if (!loaded && save && PlayerPrefs.HasKey(c.key))
                c.field.SetValue(target, JsonSerializer.Deserialize(PlayerPrefs.GetString(c.key), c.field.FieldType, Serializer.options));
            var v = c.field.GetValue(target);
            if (loaded && Equals(v, c.value)) continue;
            c.value = v;
            if (loaded && save) PlayerPrefs.SetString(c.key, JsonSerializer.Serialize(v, c.field.FieldType, Serializer.options));
            (target as OnValueChanged)?.ValueChanged(c.key, c);
        }
        loaded = true;
        onUpdate?.Invoke();
    }
    internal Action onUpdate;
}
