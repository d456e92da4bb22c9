/// <summary>
/// Holds a time value together with a Medkit reference.
/// </summary>
public class Cast
{
    public float time;
    public Medkit medkit;
}
