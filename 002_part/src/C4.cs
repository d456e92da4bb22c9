/// <summary>
/// A GunBase subtype that adds no members of its own.
/// </summary>
public class C4 : GunBase
{
}
