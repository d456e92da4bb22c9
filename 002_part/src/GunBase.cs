/*
 * Shared state for items a player holds with a count, such as the Grenade, Knife, Armor and Money
 * subclasses. The count lives in info, which is not serialized, while startCount holds the
 * configured amount that Reset copies in. Init must run first, because the update, reset and drop
 * paths all use pl, the Player found above the object.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class GunBase : MonoBehaviour
{
    public bool active;
    public bool aiming;
    public bool canSelect;
    public bool Disabled;
    public bool enableLookAtAnimation;
    /// <summary>
    /// have counts only positive amounts, so Money's count of -1 reads as not held.
    /// </summary>
    public bool have => info.count > 0;
    public bool haveGun => have && !Disabled;
    public bool inited;
    public bool isReloading;
    public bool isShooting;
    public Dictionary<AttachmentType, GunBase> weaponAttachments = new Dictionary<AttachmentType, GunBase>();
    public float scopeFov;
    public float weight;
    [System.NonSerialized]
    public GunInfo info = new GunInfo();
    public int startCount;
    public Hands gunSkin;
    public Hands Hands;
    /// <summary>
    /// count reads and writes through info, which is NonSerialized, so it does not come from the
    /// inspector.
    /// </summary>
    public int count { get { return info.count; } set { info.count = value; } }
    public int id;
    public ObscuredFloat recoverLerp = 1f;
    public ObscuredFloat runSpeed = 1f;
    public Player pl;
    public Scope scope;
    public string weaponIcon;
    public Vector3 tpsRotationOffset;
    public WeaponGroupE groupNumber;
    public WeaponType weaponType;
    public virtual void Update2()
    {
        isShooting = pl.MouseButton;
    }
    public void Init()
    {
        pl = GetComponentInParent<Player>();
    }
    public virtual void LateUpdate2()
    {
    }
    /// <summary>
    /// Missing hand objects are skipped, because Unity's bool check on an absent Hands is false.
    /// </summary>
    public void OnSelectGun(bool selected)
    {
        active = inited = selected;
        foreach (var h in new[] { Hands, gunSkin })
            if (h)
                h.gameObject.SetActive(selected);
    }
    public virtual void Reset()
    {
        count = startCount;
        isReloading = false;
        // Listeners hear about the new count; with none attached, nothing is called.
        pl.countChanged?.Invoke();
    }
    public void RpcDropWeapon()
    {
        if (!haveGun)
            return;
        // The drop is a copy of the level editor's buy-zone prefab at the player's position, set
        // up below as a one-off shop.
        var drop = (WeaponShop)bs._LevelEditor.buyZonePrefab.Create(pl.pos, Quaternion.identity);
        drop.Load();
        drop.infinite = drop.allWeapons = false;
        drop.timeToBuy = 9999;
        drop.deadPlayerDrop = true;
        // The + builds a new GunInfo holding the summed count, so zeroing this gun's count
        // afterwards leaves the drop's amount unchanged.
        drop.weapons[id] += info;
        drop.Sync();
        count = 0;
        pl.countChanged?.Invoke();
        // A living player who holds this gun moves on to the next one; a dead player keeps curGun.
        if (pl.curGun == this && !pl.dead)
            pl.SelectNextGun();
    }
    public virtual void RPCReload()
    {
    }
}
