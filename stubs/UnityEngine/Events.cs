// Stand-in for the Unity engine: Events.

namespace UnityEngine.Events;

public delegate void UnityAction();

public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

public delegate void UnityAction<T0>(T0 arg0);

/// <summary>
/// Only adds and invokes here; Unity's UnityEvent can also remove listeners.
/// </summary>
public class UnityEvent
{
    UnityAction calls;
    public void AddListener(UnityAction call) => calls += call;
    public void Invoke() => calls?.Invoke();
}
