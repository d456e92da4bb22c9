/// <summary>
/// A class that declares no members, fields or methods at all.
/// </summary>
public class ForwardEvents
{
}
