using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GunBase : MonoBehaviour
{
    public bool active;
    public bool aiming;
    public bool canSelect;
    public bool Disabled;
    public bool enableLookAtAnimation;
    public bool have;
    public bool haveGun;
    public bool inited;
    public bool isReloading;
    public bool isShooting;
    public Dictionary<AttachmentType, GunBase> weaponAttachments;
    public float scopeFov;
    public float weight;
    public GunInfo info;
    public Hands gunSkin;
    public Hands Hands;
    public int count;
    public int id;
    public ObscuredFloat recoverLerp;
    public ObscuredFloat runSpeed;
    public Player pl;
    public Scope scope;
    public string weaponIcon;
    public Vector3 tpsRotationOffset;
    public WeaponGroupE groupNumber;
    public WeaponType weaponType;
    public virtual void Update2()
    {
        throw new NotImplementedException();
    }
    public void Init()
    {
        throw new NotImplementedException();
    }
    public void LateUpdate2()
    {
        throw new NotImplementedException();
    }
    public void OnSelectGun(bool selected)
    {
        throw new NotImplementedException();
    }
    public void Reset()
    {
        throw new NotImplementedException();
    }
    public void RpcDropWeapon()
    {
        throw new NotImplementedException();
    }
    public void RPCReload()
    {
        throw new NotImplementedException();
    }
}
