/// <summary>
/// A GunBase that adds a life value as a public field.
/// </summary>
public class Armor : GunBase
{
    public float life;
}
