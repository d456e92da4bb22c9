/// <summary>
/// Wraps one int count, which GameStats.Add sums field by field.
/// </summary>
public class Counter
{
    public int count;
}
