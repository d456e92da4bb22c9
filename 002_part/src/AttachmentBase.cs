/// <summary>
/// A GunBase that names its attachment type and a list of weapon types.
/// </summary>
public class AttachmentBase : GunBase
{
    public AttachmentType attachmentType;
    public WeaponType[] weaponTypes;
}
