/// <summary>
/// An enum with no named values, used by GunBase as a dictionary key.
/// </summary>
public enum AttachmentType
{
}
