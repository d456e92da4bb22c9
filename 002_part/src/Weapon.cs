public class Weapon : GunBase
{
    public int bullets;
    public int totalBullets;
}
