public enum WeaponGroupE
{
}
