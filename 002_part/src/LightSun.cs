/// <summary>
/// An ItemBase subtype declaring no additional members beyond its base.
/// </summary>
public class LightSun : ItemBase
{
}
