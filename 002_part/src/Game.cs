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
    public List<Glass> glasses;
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
        throw new NotImplementedException();
    }
    public void RpcAddTeamScore(Team team, int score)
    {
        throw new NotImplementedException();
    }
}
