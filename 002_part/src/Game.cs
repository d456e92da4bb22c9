/*
 * Runs the round loop and holds the level's shared lists. Awake publishes the instance and hooks
 * playerCountChanged, which rebuilds players from playersAll minus spectators. Update then drives
 * the state machine from players.Count and a matchTime countdown, and resets owned players
 * whenever a match starts. Items add themselves to spawns, glasses, objectItems and BombPlace as
 * they load. The generated spawn list is filled lazily by raycasting down inside the zone's white
 * circle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Game : bs
{
    public enum GameState
    {
        waitPls = 0,
        PreMatch = 1,
        finnish = 2,
        match = 3,
    }

    public Action playerCountChanged;
    public bool firstBlood;
    public bool preMatch;
    public bool started;
    public Bounds bounds;
    public Dictionary<int, PlayerSkin> playerSkins = new Dictionary<int, PlayerSkin>();
    public float matchTime;
    public float preMatchLength = 10, matchLength = 300, finnishLength = 10;
    public Game.GameState gameState;
    public GameRes res;
    public List<BombPlace> BombPlace;
    public List<Glass> glasses = new List<Glass>();
    public List<ItemBase> objectItems = new List<ItemBase>();
    public List<Player> players = new List<Player>();
    public List<Player> playersAll = new List<Player>();
    public List<PosRot> GeneratedSpawnsInZone
    {
        get
        {
            // Filled on the first read that finds the list empty, with ten random tries per
            // TeamEnum value. A try whose ray misses the level adds nothing, so a team can get
            // fewer than ten; if every try misses, the next read tries again.
            if (generatedSpawns.Count == 0)
                foreach (TeamEnum t in Enum.GetValues(typeof(TeamEnum)))
                    for (int i = 0; i < 10; i++)
                    {
                        var p = UnityEngine.Random.insideUnitCircle * _Zone.WhiteCircle.radius;
                        // The ray starts 1 unit above the top of bounds, so bounds must enclose
                        // the level for it to hit from above.
                        if (Physics.Raycast((_Zone.pos + new Vector3(p.x, 0, p.y)).SetY(bounds.min.y + bounds.size.y + 1), Vector3.down, out var hit, float.PositiveInfinity, Layer.levelMask))
                            generatedSpawns.Add(new PosRot { pos = hit.point, team = t });
                    }
            return generatedSpawns;
        }
    }
    List<PosRot> generatedSpawns = new List<PosRot>();
    public List<Spawn> spawns = new List<Spawn>();
    public PlayerClass[] playerClasses;
    public ResourceBundle[] resourceBundles = new ResourceBundle[0];
    public WeaponShop weaponShop;
    void Awake()
    {
        Singleton<Game>.i = this;
        // players changes only when someone invokes playerCountChanged, so code that edits
        // playersAll must invoke it.
        playerCountChanged += () =>
        {
            players.Clear();
            players.AddRange(playersAll.Where(a => !a.spectator));
        };
    }
    // Waits for two players, counts the PreMatch down, plays the match, then counts down to the next round, which
    // resets the players.
    void Update()
    {
        matchTime = Mathf.Max(0, matchTime - Time.deltaTime);
        // With the default lengths and two or more players, the cycle runs waitPls, then PreMatch
        // for 10 s, match for 300 s and finnish for 10 s, then match again. Dropping below two
        // players sets waitPls with matchTime 0 every frame.
        if (players.Count < 2)
            SetState(GameState.waitPls, 0);
        else if (gameState == GameState.waitPls)
            SetState(GameState.PreMatch, preMatchLength);
        else if (matchTime == 0 && gameState == GameState.match)
            SetState(GameState.finnish, finnishLength);
        else if (matchTime == 0)
        {
            SetState(GameState.match, matchLength);
            // OrderBy puts false before true, so the local _Player is handled after every other
            // owned player. Each gets RPCReset(false), then RPCReset(true) with its team's start
            // spawn position.
            foreach (var p in players.OrderBy(a => a == _Player))
                if (p.IsMine)
                {
                    p.RPCReset(false);
                    p.RPCReset(true, p.GetSpawnStartPos(p.team).pos);
                }
        }
    }
    /// <summary>
    /// preMatch is true only in PreMatch, and started only in match.
    /// </summary>
    void SetState(GameState state, float time)
    {
        gameState = state;
        matchTime = time;
        preMatch = state == GameState.PreMatch;
        started = state == GameState.match;
    }
    public void EmitParticles(Vector3 pos, Vector3 normal, Transform prefab, bool decal = false)
    {
        // Decals last 30 seconds and other effects 5 before the instance is destroyed.
        Destroy(Instantiate(prefab, pos, LookRotation(normal)).gameObject, decal ? 30 : 5);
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
            // With radius 10, an object 5 away gets half the push. The force is scaled by
            // AutoQuality.forceFix and fixedDeltaTime before it is added to the velocity.
            r.velocity += d.normalized * (force * AutoQuality.forceFix * Time.fixedDeltaTime * (1 - d.magnitude / radius));
            // Cancelling first restarts the 10 second Reset2 timer on each blast, instead of
            // leaving an earlier one pending.
            p.CancelInvoke("Reset2");
            p.Invoke("Reset2", 10);
        }
    }
    public void RpcAddTeamScore(Team team, int score)
    {
        team.score += score;
    }
}
