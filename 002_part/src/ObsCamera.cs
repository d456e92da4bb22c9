using System;
using System.Collections.Generic;
using UnityEngine;

public class ObsCamera : bs
{
    public bool fpsCam;
    public CamType camType;
    public CustomCamera customCamera;
    public Hands visibleHands;
    public List<Animator> animators;
    public void ObserverPlayer(Player pl)
    {
        throw new NotImplementedException();
    }
    public void PlayDamageAnim()
    {
        foreach (var a in animators)
            a.SetTrigger(Animator.StringToHash("damage"));
    }
    public void PlayExplodeAnim()
    {
        foreach (var a in animators)
            a.SetTrigger(Animator.StringToHash("explode"));
    }
    public Camera camera { get; set; }
}
