/// <summary>
/// An empty MonoBehaviour with no fields or methods of its own.
/// </summary>
public class DeactiveWaitForGame : UnityEngine.MonoBehaviour
{
}
