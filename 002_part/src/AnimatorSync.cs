/*
 * Keeps animator layer 0 in step for players who join: on each connect it sends that player the
 * current state, or the target state during a transition, now and again through Base.AddMethod
 * with 5f.
 */
using UnityEngine;

public class AnimatorSync : bsNetwork
{
    public bool usePing;

    public override void Awake()
    {
        base.Awake();
        // Unscaled time keeps playback independent of Time.timeScale.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    public override void OnPlConnected(PhotonPlayer photonPlayer)
    {
        RPCSyncAnim(photonPlayer);
        StartCoroutine(Base.AddMethod(5f,() => RPCSyncAnim(photonPlayer)));
    }

    void RPCSyncAnim(PhotonPlayer photonPlayer)
    {            
        var animatorStateInfo = !animator.IsInTransition(0) ? animator.GetCurrentAnimatorStateInfo(0) : animator.GetNextAnimatorStateInfo(0);
        CallRPC2<int, float, float>(SyncAnim, photonPlayer, animatorStateInfo.fullPathHash, animatorStateInfo.normalizedTime, animatorStateInfo.length);
    }

    [PunRPC]
    void SyncAnim(int hash, float time, float length)
    {
        print("messagePing" + messagePing);
        // With usePing, time 0.5, messagePing 0.1 and length 2 start playback at 0.55.
        animator.Play(hash, 0, usePing ? time + (messagePing / length) : time );
    }

}
