/// <summary>
/// A Medkit subtype that adds no members of its own.
/// </summary>
public class Vodka : Medkit
{
}
