/// <summary>
/// An interface declaring no methods, properties or events at all.
/// </summary>
public interface IOnControllerColliderHit
{
}
