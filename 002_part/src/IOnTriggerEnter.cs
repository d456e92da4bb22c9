/// <summary>
/// An empty interface: implementing it requires no members at all.
/// </summary>
public interface IOnTriggerEnter
{
}
