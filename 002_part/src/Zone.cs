/// <summary>
/// Registers itself in Singleton&lt;Zone&gt; on Awake so that bs._Zone finds it; holds a circle and
/// a radius.
/// </summary>
public class Zone : bs
{
    public Circle WhiteCircle = new Circle();
    public float radius;
    void Awake()
    {
        Singleton<Zone>.i = this;
    }
}
