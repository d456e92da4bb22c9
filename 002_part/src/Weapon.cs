using UnityEngine;

public class Weapon : GunBase
{
    public int bullets;
    public int totalBullets;
    public int clipSize = 30, startBullets = 90, damage = 20;
    public float reloadTime = 2, fireInterval = 0.1f;
    float lastShot;
    // Each shot takes a bullet from the clip and goes from the camera along the aim: the first collider it
    // meets takes it, a player at the bone hit (the head from just under its eyes), a glass breaks, a wall stops it.
    public override void Update2()
    {
        base.Update2();
        if (isShooting && !isReloading && bullets > 0 && Time.time - lastShot >= fireInterval)
        {
            bullets--;
            lastShot = Time.time;
            if (!pl.IsMine || !Physics.Raycast(pl.Cam.pos, pl.Cam.forward, out var hit, 1000, ~0) || !hit.transform)
                return;
            var p = hit.transform.GetComponentInParent<Player>();
            if (p)
                p.RPCAddLife(-damage, pl.viewId, id, hit.point.y > p.hpos.y - 0.25f ? HumanBodyBones.Head : HumanBodyBones.Hips);
            else
                hit.transform.GetComponentInParent<Glass>()?.SetLife(-damage, hit.point);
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
