// Stand-in for the Unity engine: Object.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; }
        public bool isActiveAndEnabled => throw new NotImplementedException();
    }

    public class Component : Object
    {
        public Component[] GetComponents(Type type)
    {
        throw new NotImplementedException();
    }
        public T GetComponent<T>()
    {
        throw new NotImplementedException();
    }
        public T GetComponentInChildren<T>()
    {
        throw new NotImplementedException();
    }
        public T GetComponentInParent<T>()
    {
        throw new NotImplementedException();
    }
        public T[] GetComponents<T>()
    {
        throw new NotImplementedException();
    }
        public T[] GetComponentsInChildren<T>()
    {
        throw new NotImplementedException();
    }
        public GameObject gameObject => throw new NotImplementedException();
        public string tag { get; set; }
        public Transform transform => throw new NotImplementedException();
    }

    public class ContextMenu : System.Attribute
    {
        public ContextMenu(string itemName)
    {
        throw new NotImplementedException();
    }
    }

    public class Coroutine
    {
    }

    public class DefaultExecutionOrder : System.Attribute
    {
        public DefaultExecutionOrder(int order)
    {
        throw new NotImplementedException();
    }
    }

    public class ExecuteInEditMode : System.Attribute
    {
        public ExecuteInEditMode()
    {
        throw new NotImplementedException();
    }
    }

    public class GameObject : Object
    {
        public GameObject()
    {
        throw new NotImplementedException();
    }
        public GameObject(string name)
    {
        throw new NotImplementedException();
    }
        public static GameObject CreatePrimitive(PrimitiveType type)
    {
        throw new NotImplementedException();
    }
        public T AddComponent<T>() where T : Component
    {
        throw new NotImplementedException();
    }
        public T GetComponent<T>()
    {
        throw new NotImplementedException();
    }
        public T[] GetComponentsInChildren<T>()
    {
        throw new NotImplementedException();
    }
        public void SendMessage(string methodName)
    {
        throw new NotImplementedException();
    }
        public void SetActive(bool value)
    {
        throw new NotImplementedException();
    }
        public bool activeInHierarchy => throw new NotImplementedException();
        public Transform transform => throw new NotImplementedException();
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
    {
        throw new NotImplementedException();
    }
    }

    public enum HideFlags
    {
        HideInHierarchy = 1,
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
    {
        throw new NotImplementedException();
    }
        public static void print(object message)
    {
        throw new NotImplementedException();
    }
        public void CancelInvoke(string methodName)
    {
        throw new NotImplementedException();
    }
        public void Invoke(string methodName, float time)
    {
        throw new NotImplementedException();
    }
    }

    public class Object
    {
        public static implicit operator bool(Object exists)
    {
        throw new NotImplementedException();
    }
        public static Object[] FindObjectsOfType(Type type)
    {
        throw new NotImplementedException();
    }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        throw new NotImplementedException();
    }
        public static void Destroy(Object obj, float t)
    {
        throw new NotImplementedException();
    }
        public static void Destroy(Object obj)
    {
        throw new NotImplementedException();
    }
        public static void DestroyImmediate(Object obj)
    {
        throw new NotImplementedException();
    }
        public static void DontDestroyOnLoad(Object target)
    {
        throw new NotImplementedException();
    }
        public HideFlags hideFlags { get; set; }
        public string name { get; set; }
    }

    public enum PrimitiveType
    {
        Cube = 3,
    }

    public class RequireComponent : System.Attribute
    {
        public RequireComponent(Type requiredComponent)
    {
        throw new NotImplementedException();
    }
    }

    public class SerializeField : System.Attribute
    {
        public SerializeField()
    {
        throw new NotImplementedException();
    }
    }

    public class Transform : Component
    {
        public Transform Find(string n)
    {
        throw new NotImplementedException();
    }
        public Vector3 InverseTransformDirection(Vector3 direction)
    {
        throw new NotImplementedException();
    }
        public void SetParent(Transform parent, bool worldPositionStays)
    {
        throw new NotImplementedException();
    }
        public void SetParent(Transform parent)
    {
        throw new NotImplementedException();
    }
        public Quaternion localRotation { get; set; }
        public Quaternion rotation { get; set; }
        public Transform parent { get; set; }
        public Transform root => throw new NotImplementedException();
        public Vector3 eulerAngles { get; set; }
        public Vector3 forward { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Vector3 lossyScale => throw new NotImplementedException();
        public Vector3 position { get; set; }
    }
}
