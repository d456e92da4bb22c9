/*
 * A thrown grenade that records when it started, plays a hit sound on each collision, and
 * detonates once more than gun.time seconds have passed. Detonation hits glass objects within
 * range, damages locally owned players who are enemies of the thrower or the thrower himself, then
 * plays the effects and destroys itself. gun must be assigned before the first Update, because
 * both the range property and the timer read it.
 */
using UnityEngine;

public class GrenadeBullet : bs
{
    internal Grenade gun;
    float timeStart;
    public Transform explosion;

    public float range
    {
        get
        {
            return gun.range;
        }
    }


    public virtual void Start()
    {
        timeStart = Time.time;
    }

    public virtual void Update()
    {

        // Resetting timeStart to 0 after detonating makes this branch fire at most once.
        if (Time.time - timeStart > gun.time && timeStart != 0)
        {
            RPCExplode();
            timeStart = 0;
        }
    }

    public void OnCollisionEnter(UnityEngine.Collision collision)
    {
        PlayOneShot(gun.grenadeHit);
        
    }

    public virtual void RPCExplode()
    {
        // Iterates over a copy, so changes to _Game.glasses during SetLife don't disturb the loop.
        foreach (var v in _Game.glasses.ToArray())
        {
            Vector3 dis = v.pos - pos;
            if (dis.magnitude < range)
                v.SetLife(-100, pos);
        }
        // Only players this client owns are damaged here, so each player's damage is applied by
        // one client.
        foreach (var v in _Game.players)
            if (v.IsMine)
            {
                Vector3 dis = v.pos - pos;

                if (dis.magnitude < range)
                    if (v.IsEnemy(gun.pl) || v == gun.pl)
                    {
                        float damage = -gun.damage;
                        float raycast = RayCastLine(_Player.mpos, pos + Vector3.up) ? 0.5f : 1;
                        float pointblank = 1f;
                        // Damage falls from full at the centre to half at the edge. For example,
                        // damage 100, range 10, distance 5 and a clear line gives -100 * (1 -
                        // 5/10/2) = -75. A blocked RayCastLine halves that to -37.
                        int dmg = (int)(damage * (raycast * (pointblank - (dis.magnitude) / range / 2)));
                        v.RPCAddLife(dmg, gun.pl.viewId, gun.id, HumanBodyBones.Hips, default(Vector3));
                    }
            }
        Explode(pos);
        Destroy(gameObject);
    }


    public virtual void Explode(Vector3 pos)
    {
        transform.position = pos;
        _Game.EmitParticles(pos, Vector3.up, explosion);
        _Game.ExplodePhysics(pos, 2000, 10);
        PlayOneShot(gun.SoundExpl2, pos);
        // The camera shake plays only when the observed player is within half the range.
        if ((_ObsPlayer.pos - pos).magnitude < range / 2)
            _ObsCamera.PlayExplodeAnim();
        RaycastHit hit;
        // Looks for level geometry within 1 unit below the blast. The decal is lifted slightly off
        // the surface and removed after 20 seconds.
        if (Physics.Raycast(pos, Vector3.down, out hit, 1, (int)Layer.levelMask))
            Destroy(Instantiate(gameRes.ExpDecal, hit.point + Vector3.up * 0.001f, Quaternion.LookRotation(hit.normal)), 20);
    }
}
