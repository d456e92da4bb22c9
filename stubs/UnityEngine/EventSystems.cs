// Stand-in for the Unity engine: EventSystems.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
