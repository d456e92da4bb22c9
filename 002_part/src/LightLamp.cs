/// <summary>
/// An ItemBase subtype with no fields or methods of its own.
/// </summary>
public class LightLamp : ItemBase
{
}
