/// <summary>
/// An interface with an empty body and nothing to implement.
/// </summary>
public interface IOnAnimatorIK
{
}
