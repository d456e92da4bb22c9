/*
 * A Knife subclass whose Update2 override only calls the base Update2.
 */
using Photon;
using UnityEngine;

public class ZombieHands : Knife
{
    public override void Update2()
    {
        base.Update2();
        
    }
}
