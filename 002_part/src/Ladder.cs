/// <summary>
/// An ItemBase subtype that adds no members of its own.
/// </summary>
public class Ladder : ItemBase
{
}
