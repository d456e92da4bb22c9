// Stand-in for the Unity engine: Object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Behaviour : Component
{
    internal bool on = true;
    public bool enabled
    {
        get => on;
        set
        {
            if (on == value) return;
            on = value;
            if (go.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
        }
    }
    public bool isActiveAndEnabled => on && go && go.activeInHierarchy;
}

public class Component : Object
{
    internal GameObject go;
    public Component[] GetComponents(Type type) => go.comps.Where(type.IsInstanceOfType).ToArray();
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>() => go.GetComponentsInChildren<T>().FirstOrDefault();
    public T GetComponentInParent<T>()
    {
        for (var t = transform; t; t = t.up)
            if (t.go.comps.OfType<T>().Any()) return t.go.GetComponent<T>();
        return default;
    }
    public T[] GetComponents<T>() => go.comps.OfType<T>().ToArray();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    public GameObject gameObject => go;
    public string tag { get => go.tag; set => go.tag = value; }
    public Transform transform => go.tr;
}

public class ContextMenu : Attribute
{
    public ContextMenu(string itemName) { }
}

public class Coroutine
{
    internal IEnumerator r;
    internal object wait;
    internal bool done;
    internal int frame;
}

public class DefaultExecutionOrder : Attribute
{
    public DefaultExecutionOrder(int order) => this.order = order;
    public int order { get; }
}

public class ExecuteInEditMode : Attribute
{
}

public class GameObject : Object
{
    internal List<Component> comps = new();
    internal Transform tr;
    internal bool self = true, keep;
    internal string tag = "Untagged";
    public int layer { get; set; }
    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        tr = new Transform { go = this };
        comps.Add(tr);
        Engine.objects.Add(this);
    }
    /// <summary>
    /// This adds a MeshFilter holding a new mesh named after the object and a BoxCollider, but no
    /// MeshRenderer, unlike Unity's cube, which also gets a MeshRenderer.
    /// </summary>
    public static GameObject CreatePrimitive(PrimitiveType type)
    {
        var g = new GameObject(type.ToString());
        g.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = g.name };
        g.AddComponent<BoxCollider>();
        return g;
    }
    public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
    internal Component Add(Type t)
    {
        var c = (Component)Activator.CreateInstance(t, true);
        c.go = this;
        comps.Add(c);
        if (activeInHierarchy) Engine.Wake(c);
        return c;
    }
    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.comps).OfType<T>().ToArray();
    IEnumerable<GameObject> Tree() => activeInHierarchy ? tr.kids.SelectMany(k => k.go.Tree()).Prepend(this) : Enumerable.Empty<GameObject>();
    public void SendMessage(string methodName)
    {
        foreach (var c in comps.ToArray()) Engine.Send(c, methodName);
    }
    public void SetActive(bool value)
    {
        if (self == value) return;
        var was = activeInHierarchy;
        self = value;
        if (was != activeInHierarchy) Engine.Activate(this, value);
    }
    public bool activeInHierarchy => self && !destroyed && (tr.parent is null || tr.parent.go.activeInHierarchy);
    public Transform transform => tr;
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public enum HideFlags
{
    HideInHierarchy = 1,
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    internal List<Coroutine> routines = new();
    internal List<(string m, float t)> invokes = new();
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { r = routine };
        routines.Add(c);
        Engine.Step(this, c);
        return c;
    }
    public static void print(object message) => Debug.Log(message);
    public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.m == methodName);
    public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));
}

public class Object
{
    internal bool destroyed;
    public static implicit operator bool(Object exists) => exists is not null && !exists.destroyed;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static Object[] FindObjectsOfType(Type type) =>
        Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var src = original as GameObject ?? ((Component)(Object)original).go;
        var map = new Dictionary<Object, Object>();
        var copy = Clone(src, map);
        copy.name = src.name + "(Clone)";
        // Every public or [SerializeField] instance field that is not readonly, not a delegate and
        // not [NonSerialized] is copied whatever its type, so a Dictionary field is carried over
        // too, unlike Unity, which does not serialize dictionaries. References to objects inside
        // the cloned hierarchy are remapped to their copies through map.
        foreach (var (o, n) in map)
            if (n is Component c && c is not Transform)
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.FieldType.IsSubclassOf(typeof(Delegate)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                            f.SetValue(c, CopyValue(f.GetValue(o), map));
        copy.tr.position = position;
        copy.tr.rotation = rotation;
        if (copy.activeInHierarchy) Engine.Activate(copy, true);
        return (T)map[original];
    }
    static GameObject Clone(GameObject g, Dictionary<Object, Object> map)
    {
        var n = new GameObject(g.name) { self = g.self, tag = g.tag, layer = g.layer };
        map[g] = n;
        map[g.tr] = n.tr;
        n.tr.lp = g.tr.lp;
        n.tr.lr = g.tr.lr;
        n.tr.ls = g.tr.ls;
        foreach (var c in g.comps.Skip(1))
        {
            var k = (Component)Activator.CreateInstance(c.GetType(), true);
            k.go = n;
            if (c is Behaviour b) ((Behaviour)k).on = b.on;
            n.comps.Add(k);
            map[c] = k;
        }
        foreach (var k in g.tr.kids) Clone(k.go, map).tr.SetParent(n.tr, false);
        return n;
    }
    static object CopyValue(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
        if (v is Array a)
        {
            var r = (Array)a.Clone();
            for (var i = 0; i < r.Length; i++) r.SetValue(CopyValue(r.GetValue(i), map), i);
            return r;
        }
        if (v is IDictionary d)
        {
            var r = (IDictionary)Activator.CreateInstance(v.GetType());
            foreach (DictionaryEntry x in d) r[x.Key] = CopyValue(x.Value, map);
            return r;
        }
        if (v is IList l && v.GetType().IsGenericType)
        {
            var r = (IList)Activator.CreateInstance(v.GetType());
            foreach (var x in l) r.Add(CopyValue(x, map));
            return r;
        }
        return v;
    }
    public static void Destroy(Object obj, float t) => Engine.dying.Add((obj, Time.time + t));
    public static void Destroy(Object obj) => Destroy(obj, 0);
    public static void DestroyImmediate(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject g)
        {
            if (g.activeInHierarchy) Engine.Activate(g, false);
            g.destroyed = true;
            foreach (var k in g.tr.kids.ToArray()) DestroyImmediate(k.go);
            foreach (var c in g.comps) Kill(c);
            g.tr.SetParent(null, false);
            Engine.objects.Remove(g);
        }
        else if (obj is Transform) DestroyImmediate(((Component)obj).go);
        else if (obj is Component c)
        {
            if (c is Behaviour b && b.isActiveAndEnabled) Engine.Send(c, "OnDisable");
            c.go.comps.Remove(c);
            Kill(c);
        }
        obj.destroyed = true;
    }
    static void Kill(Component c)
    {
        if (c is MonoBehaviour m && m.awoken) Engine.Send(c, "OnDestroy");
        if (c is MonoBehaviour b) b.routines.Clear();
        c.destroyed = true;
    }
    public static void DontDestroyOnLoad(Object target) => ((target as Component)?.go ?? (GameObject)target).tr.root.go.keep = true;
    public HideFlags hideFlags { get; set; }
    string nm;
    public string name
    {
        get => this is Component c ? c.go.nm : nm;
        set { if (this is Component c) c.go.nm = value; else nm = value; }
    }
}

public enum PrimitiveType
{
    Cube = 3,
}

public class RequireComponent : Attribute
{
    /// <summary>
    /// The type is ignored, so AddComponent adds no required component, unlike Unity, which adds it
    /// automatically.
    /// </summary>
    public RequireComponent(Type requiredComponent) { }
}

public class SerializeField : Attribute
{
}

public class Transform : Component
{
    internal Vector3 lp, ls = new(1, 1, 1);
    internal Quaternion lr = Quaternion.identity;
    internal Transform up;
    internal List<Transform> kids = new();
    public Transform Find(string n)
    {
        var t = this;
        foreach (var p in n.Split('/')) if ((t = t.kids.FirstOrDefault(k => k.go.name == p)) is null) break;
        return t;
    }
    static Vector3 Mul(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
    Vector3 Point(Vector3 p)
    {
        p = lp + lr * Mul(ls, p);
        return up is null ? p : up.Point(p);
    }
    Vector3 InvPoint(Vector3 p)
    {
        if (up is not null) p = up.InvPoint(p);
        return Mul(Quaternion.Inverse(lr) * (p - lp), new(1 / ls.x, 1 / ls.y, 1 / ls.z));
    }
    public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        Vector3 p = position, s = lossyScale;
        var r = rotation;
        up?.kids.Remove(this);
        up = parent;
        parent?.kids.Add(this);
        if (!worldPositionStays) return;
        position = p;
        rotation = r;
        ls = up is null ? s : Mul(s, new(1 / up.lossyScale.x, 1 / up.lossyScale.y, 1 / up.lossyScale.z));
    }
    public void SetParent(Transform parent) => SetParent(parent, true);
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Quaternion rotation
    {
        get => up is null ? lr : up.rotation * lr;
        set => lr = up is null ? value : Quaternion.Inverse(up.rotation) * value;
    }
    public Transform parent { get => up; set => SetParent(value); }
    public Transform root => up is null ? this : up.root;
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
    public Vector3 localPosition { get => lp; set => lp = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 lossyScale => up is null ? ls : Mul(up.lossyScale, ls);
    public Vector3 position
    {
        get => up is null ? lp : up.Point(lp);
        set => lp = up is null ? value : up.InvPoint(value);
    }
}
