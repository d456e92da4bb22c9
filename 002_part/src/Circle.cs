/// <summary>
/// A shape described only by a single radius value.
/// </summary>
public class Circle
{
    public float radius;
}
