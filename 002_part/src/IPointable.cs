/// <summary>
/// An interface that declares nothing for an implementing class to provide.
/// </summary>
public interface IPointable
{
}
