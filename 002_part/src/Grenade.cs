using UnityEngine;

public class Grenade : GunBase
{
    public AudioClip grenadeHit;
    public AudioClip SoundExpl2;
    public float damage;
    public float range;
    public float time;
    public GrenadeBullet bullet;
    // Mouse0 throws one from the camera along the aim; it goes off after time.
    public override void Update2()
    {
        var was = isShooting;
        base.Update2();
        if (!isShooting || was || count <= 0)
            return;
        count--;
        var b = Instantiate(bullet, pl.Cam.pos, pl.Cam.rot);
        b.gun = this;
        b.GetComponent<Rigidbody>().velocity = pl.Cam.forward * 10;
        b.gameObject.SetActive(true);
    }
}
