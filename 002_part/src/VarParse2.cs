using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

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
        FieldAtr start = null;
        foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsDefined(typeof(FieldAtrEnd))) start = null;
            var atr = f.GetCustomAttribute<FieldAtr>();
            if (atr is FieldAtrStart) start = atr;
            if ((atr ?? start) != null) fields.Add(new FieldCache { field = f, atr = atr ?? start, key = name + "." + f.Name });
        }
    }

    public void DrawGui()
    {
        UpdateValues(true);
    }

    // b1 draws the fields first; syncPrefs keeps unmarked-for-save fields in PlayerPrefs too;
    // onUpdate then hands the values on (a room's to its properties).
    public void UpdateValues(bool b1 = false, bool b2 = false, bool b3 = false, bool syncPrefs = false)
    {
        foreach (var c in fields)
        {
            if (!b1 || c.atr.dontDraw) continue;
            var t = c.field.FieldType;
            var v = c.field.GetValue(target);
            var n = c.field.Name;
            if (t == typeof(bool))
                v = GUILayout.Toggle((bool)v, n);
            else if (t.IsEnum)
            {
                GuiClasses.Label(n);
                foreach (var e in Enum.GetValues(t))
                    if (GUILayout.Toggle(Equals(e, v), e.ToString()) != Equals(e, v)) v = e;
            }
            else if (t == typeof(string))
                v = GuiClasses.TextField(n, (string)v);
            else
            {
                var s = GuiClasses.TextField(n, JsonSerializer.Serialize(v, t, Serializer.options));
                try { v = JsonSerializer.Deserialize(s, t, Serializer.options); }
                catch (JsonException) { }
            }
            c.field.SetValue(target, v);
        }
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
