using UnityEngine;

public class Weapon : GunBase
{
    public int bullets;
    public int totalBullets;
    public int clipSize = 30, startBullets = 90;
    public float reloadTime = 2, fireInterval = 0.1f;
    float lastShot;
    // Each shot takes a bullet from the clip.
    public override void Update2()
    {
        base.Update2();
        if (isShooting && !isReloading && bullets > 0 && Time.time - lastShot >= fireInterval)
        {
            bullets--;
            lastShot = Time.time;
        }
    }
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
