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
        throw new NotImplementedException();
    }
    public void PlayExplodeAnim()
    {
        throw new NotImplementedException();
    }
    public Camera camera { get; set; }
}
