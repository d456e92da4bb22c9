/// <summary>
/// One static slot per type, filled by components such as Zone in Awake.
/// </summary>
public class Singleton<T>
{
    public static T i;
}
