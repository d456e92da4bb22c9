/// <summary>
/// An enum with a single value, fly, numbered zero.
/// </summary>
public enum Anims
{
    fly = 0,
}
