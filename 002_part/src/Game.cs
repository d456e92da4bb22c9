using System;
using System.Collections.Generic;
using UnityEngine;

public class Game : bs
{
    public enum GameState
    {
        waitPls = 0,
        PreMatch = 1,
        finnish = 2,
    }

    public Action playerCountChanged;
    public bool firstBlood;
    public bool preMatch;
    public bool started;
    public Bounds bounds;
    public Dictionary<int, PlayerSkin> playerSkins;
    public float matchTime;
    public Game.GameState gameState;
    public GameRes res;
    public List<BombPlace> BombPlace;
    public List<Glass> glasses = new List<Glass>();
    public List<ItemBase> objectItems;
    public List<Player> players;
    public List<Player> playersAll;
    public List<PosRot> GeneratedSpawnsInZone;
    public List<Spawn> spawns;
    public PlayerClass[] playerClasses;
    public ResourceBundle[] resourceBundles;
    public WeaponShop weaponShop;
    public void EmitParticles(Vector3 pos, Vector3 normal, Transform prefab, bool b = false)
    {
        throw new NotImplementedException();
    }
    public void ExplodePhysics(Vector3 pos, float force, float radius)
    {
        // Props in range wake up and get a push that fades to nothing at the edge.
        foreach (var p in PhysicObject.physicObjects)
        {
            var d = p.transform.position - pos;
            var r = p.GetComponent<Rigidbody>();
            if (d.magnitude >= radius || !r) continue;
            p.collider.isTrigger = r.isKinematic = false;
            r.velocity += d.normalized * (force * AutoQuality.forceFix * Time.fixedDeltaTime * (1 - d.magnitude / radius));
            p.CancelInvoke("Reset2");
            p.Invoke("Reset2", 10);
        }
    }
    public void RpcAddTeamScore(Team team, int score)
    {
        throw new NotImplementedException();
    }
}
