/// <summary>
/// Weapon slot groups, numbered from primary at 0 to bomb at 4.
/// </summary>
public enum WeaponGroupE
{
    primary = 0,
    secondary = 1,
    knife = 2,
    grenade = 3,
    bomb = 4,
}
