/// <summary>
/// An empty interface that carries no methods or properties at all.
/// </summary>
public interface ISetLife
{
}
