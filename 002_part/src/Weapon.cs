using UnityEngine;

public class Weapon : GunBase
{
    public int bullets;
    public int totalBullets;
    public int clipSize = 30, startBullets = 90;
    public float reloadTime = 2;
    public override void Reset()
    {
        base.Reset();
        bullets = clipSize;
        totalBullets = startBullets;
    }
    public override void RPCReload()
    {
        if (isReloading || bullets >= clipSize || totalBullets <= 0)
            return;
        isReloading = true;
        StartCoroutine(Base.AddMethod(reloadTime, () =>
        {
            var n = Mathf.Min(clipSize - bullets, totalBullets);
            bullets += n;
            totalBullets -= n;
            isReloading = false;
        }));
    }
}
