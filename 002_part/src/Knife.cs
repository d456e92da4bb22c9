/// <summary>
/// A GunBase subtype adding no members or overrides of its own.
/// </summary>
public class Knife : GunBase
{
}
