/*
 * A camera rig that attaches under an observed player's view and fires damage and explode animator
 * triggers. Awake publishes the instance. ObserverPlayer snaps the rig to pl.Cam with zero local
 * offset, and the two play methods set a trigger on every listed animator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObsCamera : bs
{
    public bool fpsCam;
    public CamType camType;
    public CustomCamera customCamera;
    public Hands visibleHands;
    public List<Animator> animators = new List<Animator>();
    public Player pl;
    void Awake()
    {
        Singleton<ObsCamera>.i = this;
    }
    public void ObserverPlayer(Player pl)
    {
        this.pl = pl;
        // Parenting without keeping world position, plus the two resets, holds the rig exactly on
        // the player's camera as it moves.
        transform.SetParent(pl.Cam.transform, false);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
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
