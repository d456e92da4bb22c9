/*
 * Player behaviour tests on a scene built by hand. Scene resets the engine and builds the Game,
 * camera, HUD, shop, level editor, skin and one player class. Make then creates a player holding a
 * knife, two primary weapons and a C4, and Scene spawns it with RPCReset. Each test drives keys,
 * RPC methods and frames, then checks position, life, kills, HUD text, spawns or game state. Make
 * reads bs._Game.playerClasses, so it only works after Scene has run in the same test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class PlayerTests
{
    /// <summary>
    /// Awake is overridden to do nothing, so a Loader exists in the scene without running its
    /// start-up.
    /// </summary>
    class L : Loader { public override void Awake() { } }
    /// <summary>
    /// Set by Scene; tests read hud.KillText for kill lines.
    /// </summary>
    static Hud hud;

    static GameObject Go(string n, Transform p = null, bool a = true)
    {
        var g = new GameObject(n);
        g.SetActive(a);
        // worldPositionStays false keeps the child at its local origin, which is the parent's
        // position.
        if (p) g.transform.SetParent(p, false);
        return g;
    }
    /// <summary>
    /// Adds a gun of type T under the player, with Hands and an Animator below it, and registers it
    /// in gunsDict under id; startCount is its starting count.
    /// </summary>
    static T Gun<T>(Player pl, int id, WeaponGroupE group, int count) where T : GunBase
    {
        var g = Go("g", pl.transform).AddComponent<T>();
        g.id = id; g.groupNumber = group; g.startCount = count; g.canSelect = true;
        g.Hands = Go("hands", g.transform).AddComponent<Hands>();
        g.Hands.gameObject.AddComponent<Animator>();
        pl.gunsDict[id] = g;
        return g;
    }
    /// <summary>
    /// Built on an inactive object, so the player's start-up waits for SetActive(active), by which
    /// time its parts and the four guns are in place; with active false it stays dormant for tests
    /// that only query it.
    /// </summary>
    static Player Make(TeamEnum team = TeamEnum.team1, bool active = true)
    {
        var go = Go("pl", null, false);
        // Owned by the local Photon player, so each player made here belongs to the local client.
        go.AddComponent<PhotonView>().ownerId = PhotonNetwork.player.ID;
        go.AddComponent<CharacterController>();
        go.AddComponent<TransformCache>();
        var pl = go.AddComponent<Player>();
        pl.team = team;
        pl.playerAudioSource = go.AddComponent<AudioSource>();
        pl.Input2 = go.AddComponent<Input2>();
        pl.Cam = Go("cam", go.transform).AddComponent<bs>();
        pl.CamRnd = pl.Cam.transform;
        pl.playerMarker = Go("marker").AddComponent<bl_MiniMapItem>();
        // Reads playerClasses[0], so Scene must set playerClasses before it calls Make.
        pl.playerClassPrefab = bs._Game.playerClasses[0];
        Gun<Knife>(pl, 0, WeaponGroupE.knife, 1);
        Gun<Weapon>(pl, 1, WeaponGroupE.primary, 1);
        Gun<Weapon>(pl, 2, WeaponGroupE.primary, 1);
        pl.c4 = Gun<C4>(pl, 4, WeaponGroupE.bomb, 0);
        go.SetActive(active);
        return pl;
    }
    static Player Scene(GameType type = GameType.TeamDeathMatch)
    {
        Engine.Reset();
        Base.settings = Go("set").AddComponent<Settings>();
        // A random prefs path per test, so saved settings don't carry from one test to the next.
        Engine.prefsFile = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
        bs.hostRoom = new RoomInfo("room");
        bs.roomSettings.gameType = type;
        Go("main").AddComponent<Camera>().tag = "MainCamera";
        var game = Go("game").AddComponent<Game>();
        game.gameObject.AddComponent<AudioSource>();
        game.res = new GameRes { skullIcon = "(skull)", headshotIcon = "(head)", multiKillSounds = new AudioClip[2], BloodDecal = Go("blood"), ExpDecal = Go("decal") };
        // A 1000-unit bounds box, large enough for the walks, jumps and falls below.
        game.bounds = new Bounds { size = new Vector3(1000, 1000, 1000) };
        Go("obs").AddComponent<ObsCamera>();
        Go("zone").AddComponent<Zone>();
        // The HUD object stays inactive, so the instance is registered by hand on
        // Singleton<Hud>.i.
        var h = Go("hud", null, false);
        hud = h.AddComponent<Hud>();
        hud.KillText = h.AddComponent<Text>();
        hud.KillText.text = "";
        Go("loader").AddComponent<L>().enabled = false;
        Singleton<Hud>.i = hud;
        var shop = Go("shop").AddComponent<WeaponShop>();
        shop.gameObject.AddComponent<PhotonView>();
        shop.boundsTr = shop.transform;
        Go("le").AddComponent<LevelEditor>().buyZonePrefab = shop;
        var skin = Go("skin").AddComponent<PlayerSkin>();
        skin.gameObject.AddComponent<Animator>();
        skin.gameObject.AddComponent<PhotonView>();
        skin.gameObject.AddComponent<AnimatorSync>();
        // One animator parameter per AnimParams name.
        skin.AnimatorParameters = System.Array.ConvertAll(System.Enum.GetNames(typeof(AnimParams)), n => new AnimatorControllerParameter { name = n });
        skin.headTransform = skin.transform;
        skin.transformCache = skin.gameObject.AddComponent<TransformCache>();
        skin.transformCacheOutline = Go("outline", skin.transform).AddComponent<TransformCache>();
        // A flat curve at 1 over 0 to 1, so walk and crouch factors stay constant.
        skin.animWalkFactorCurve = skin.animCrouchFactorCurve = AnimationCurve.Linear(0, 1, 1, 1);
        game.playerSkins[0] = skin;
        game.playerClasses = new[] { new PlayerClass { walkSpeed = 4, jump = 5, gravity = 1, q3Speed = 1, q3Decline = 0.9f, q3minVel = 0.01f, playerLife = 100, fallDamageFactor = 1, weightCurve = AnimationCurve.Linear(0, 1, 1, 1),
            weaponGroups = new[] { new WeaponGroup { Group = WeaponGroupE.primary, keyCode = KeyCode.Alpha1 } } } };
        var pl = Make();
        // InitDict fills the input table before RPCReset spawns the player alive at Vector3.up
        // with rotation 0.
        pl.Input2.InitDict();
        pl.RPCReset(true, Vector3.up, 0);
        return pl;
    }
    static void Frames(int n) { while (n-- > 0) Engine.RunFrame(); }

    [Fact]
    public void Job14_SpawnsWalksJumps()
    {
        var pl = Scene();
        Assert.True(pl.alive && pl.life == 100 && pl.curGun.id == 0 && bs._ObsPlayer == pl);
        Engine.KeyDown(KeyCode.W);
        Frames(60);
        Engine.KeyUp(KeyCode.W);
        Assert.True(pl.pos.z > 0.5f && pl.pos.y >= 0.99f);
        Assert.True(pl.skin.GetComponent<Animator>().GetFloat(Animator.StringToHash("Vertical")) > 0);
        Engine.KeyDown(KeyCode.Space);
        Frames(5);
        Assert.True(pl.pos.y > 1.05f);
        Base.lockCursor = true;
        // A Mouse Y of 500 in one frame overshoots, and the pitch is clamped to 85 in size.
        Input.axes["Mouse Y"] = 500;
        Frames(1);
        Input.axes.Clear();
        Base.lockCursor = false;
        Assert.Equal(85, System.Math.Abs(pl.mouse.y), 3);
        // Turned right, W walks along the look direction.
        pl.mouse = new Vector2(90, 0);
        var x = pl.pos.x;
        Engine.KeyDown(KeyCode.W);
        Frames(30);
        Engine.KeyUp(KeyCode.W);
        Assert.True(pl.pos.x > x + 0.5f);
        // S walks back at 0.7 of W's speed on the ground (3 in 30 frames)
        Frames(60);
        x = pl.pos.x;
        Engine.KeyDown(KeyCode.S);
        Frames(30);
        Engine.KeyUp(KeyCode.S);
        // The range 1.8 to 2.4 brackets 0.7 × 3 = 2.1.
        Assert.InRange(x - pl.pos.x, 1.8f, 2.4f);
    }

    [Fact]
    public void Job15_DieWritesKillLineAndDeath()
    {
        var pl = Scene();
        // A direct RPCDie with no damage still counts one death and writes the skull icon to the
        // kill line.
        pl.RPCDie();
        Assert.True(pl.dead);
        Assert.Equal(1, pl.Deaths);
        Assert.Contains("(skull)", hud.KillText.text);
    }

    [Fact]
    public void Job16_JoiningPlayerGetsState()
    {
        var pl = Scene();
        // 100 - 40 leaves 60.
        pl.RPCAddLife(-40);
        Assert.Equal(60f, (float)pl.life);
        // The sync goes to the joining player only.
        Engine.SendToAll("OnPhotonPlayerConnected", new PhotonPlayer(false, 9, "bob"));
        // The join doesn't change the local player's life.
        Assert.Equal(60f, (float)pl.life);
        Assert.Contains("Log: RPC SetTeam to bob", Engine.log);
        Assert.Contains("Log: RPC SyncAnim to bob", Engine.log);
        // A remote copy more than 10 away snaps to the serialized position.
        var b = Make(TeamEnum.team2);
        b.pos = pl.pos + Vector3.right * 20;
        // A writing stream takes pl's serialized state, and its bytes feed a reading stream for b.
        var w = new PhotonStream(true, null);
        Serialize(pl, w);
        Serialize(b, new PhotonStream(false, w.ToArray()));
        // b started 20 units from pl, so it takes pl's position exactly.
        Assert.Equal(pl.pos, b.pos);
    }
    /// <summary>
    /// OnPhotonSerializeView is non-public, so it is invoked by reflection with the stream and a
    /// message stamped with the current network time.
    /// </summary>
    static void Serialize(Player p, PhotonStream s) => typeof(Player).GetMethod("OnPhotonSerializeView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .Invoke(p, new object[] { s, new PhotonMessageInfo(PhotonNetwork.time) });

    [Fact]
    public void IsEnemyByZombieNoTeamsAndTeam()
    {
        var a = Scene();
        // Inactive players are enough here, since IsEnemy is only queried.
        var b = Make(TeamEnum.team1, false);
        var c = Make(TeamEnum.team2, false);
        Assert.False(a.IsEnemy(null));
        Assert.False(a.IsEnemy(a));
        Assert.False(a.IsEnemy(b));
        Assert.True(a.IsEnemy(c));
        // A zombie class makes a teammate an enemy.
        b.playerClassPrefab = new PlayerClass { zombie = true };
        Assert.True(a.IsEnemy(b));
        // In DeathMatch another team1 player is an enemy too.
        bs.roomSettings.gameType = GameType.DeathMatch;
        Assert.True(a.IsEnemy(Make(TeamEnum.team1, false)));
    }

    [Fact]
    public void SpawnByTeamIndexOrLatest()
    {
        var a = Scene();
        var b = Make();
        foreach (var (t, id) in new[] { (TeamEnum.team1, 2), (TeamEnum.team2, 3), (TeamEnum.team1, 1) })
        {
            var s = Go("spawn", null, false).AddComponent<Spawn>();
            s.gameObject.AddComponent<PhotonView>();
            s.team = t; s.viewId = id; s.spawnTime = id;
            s.pos = Vector3.up * id;
            bs._Game.spawns.Add(s);
        }
        // a gets the spawn with id 1 though it was added last, and b the one with id 2, so team
        // spawns are picked per player.
        Assert.Equal(Vector3.up, a.GetSpawnStartPos(TeamEnum.team1).pos);
        Assert.Equal(Vector3.up * 2, b.GetSpawnStartPos(TeamEnum.team1).pos);
        bs.roomSettings.gameType = GameType.DeathMatch;
        // In DeathMatch team1 gets the spawn at y 3, the team2 one with id 3; the next line
        // expects its spawnTime to be reset to now.
        Assert.Equal(Vector3.up * 3, a.GetSpawnStartPos(TeamEnum.team1).pos);
        Assert.Equal(Time.time, bs._Game.spawns[1].spawnTime);
    }

    /// <summary>
    /// A drop from 4 costs no life; a drop from 12 costs between 40 and 50.
    /// </summary>
    [Fact]
    public void FallDamageThresholds()
    {
        var pl = Scene();
        pl.dontDamageOnFall = false;
        pl.pos = Vector3.up * 4;
        Frames(60);
        Assert.Equal(100f, (float)pl.life);
        pl.pos = Vector3.up * 12;
        Frames(120);
        Assert.InRange((float)pl.life, 50f, 60f);
    }

    [Fact]
    public void WeaponGroupCyclesWithinGroup()
    {
        var pl = Scene();
        var wg = pl.playerClassPrefab.weaponGroups[0];
        // FindGun on the primary group goes 1, 2, then back to 1, cycling over the two primary
        // guns from Make.
        foreach (var id in new[] { 1, 2, 1 })
        {
            pl.FindGun(wg);
            Assert.Equal(id, pl.curGun.id);
        }
    }

    [Fact]
    public void SetLifeKillsOnlyAtZero()
    {
        var pl = Scene();
        // Life 1 from a hand hit keeps the player alive with handDamaged set; life 0 kills, and
        // the knife with id 0 is no longer held.
        pl.SetLife(1, -1, -1, HumanBodyBones.LeftHand);
        Assert.True(pl.alive && pl.handDamaged);
        pl.SetLife(0, -1, -1, HumanBodyBones.Head);
        Assert.True(pl.dead);
        Assert.False(pl.gunsDict[0].haveGun);
    }

    /// <summary>
    /// Records each trigger callback as a letter: e for enter, s for stay, x for exit.
    /// </summary>
    class Trig : MonoBehaviour, ITrigger
    {
        public string s = "";
        public void TriggerEnter(Player p) => s += "e";
        public void TriggerStay(Player p) => s += "s";
        public void TriggerExit(Player p) => s += "x";
    }

    [Fact]
    public void TriggersAndPlatform()
    {
        var pl = Scene();
        var c = Go("p").AddComponent<BoxCollider>();
        var t = c.gameObject.AddComponent<Trig>();
        // With the Platform tag, moving the collider 3 to the right carries the player along
        // within one frame.
        c.tag = "Platform";
        pl.OnTriggerEnter(c);
        Frames(2);
        c.transform.position += Vector3.right * 3;
        Frames(1);
        Assert.Equal(3, pl.pos.x, 2);
        pl.OnTriggerExit(c);
        // One enter, two or more stays, then one exit, in that order.
        Assert.Matches("^ess+x$", t.s);
    }

    [Fact]
    public void ReloadMarkerAndClanSpray()
    {
        var pl = Scene();
        pl.RPCSelectGun(1);
        var w = (Weapon)pl.curGun;
        // Ten bullets left and a pitch of -60 before R reloads and J places the marker; the
        // marker's y is then expected near 0.
        w.bullets = 10;
        pl.mouse = new Vector2(0, -60);
        pl.pv.stats.clan = "clan";
        bs.gameRes.SprayPrefab = new GameObject("spray");
        bs.gameRes.SprayPrefab.AddComponent<TextMesh>();
        Frames(1);
        Engine.KeyDown(KeyCode.R);
        Engine.KeyDown(KeyCode.J);
        Frames(1);
        Assert.True(w.isReloading && pl.marker.Target.position.y < .01f);
        Frames(130);
        Assert.Equal((30, 70), (w.bullets, w.totalBullets));
        Frames(500);
        Engine.KeyDown(KeyCode.T);
        Frames(1);
        Assert.Contains(Object.FindObjectsOfType(typeof(TextMesh)), t => ((TextMesh)t).text == "X");
    }

    /// <summary>
    /// Fires for two frames at the given pitch with zero yaw, then releases and waits ten frames.
    /// </summary>
    static void Shoot(Player pl, float pitch)
    {
        pl.mouse = new Vector2(0, pitch);
        Engine.KeyDown(KeyCode.Mouse0);
        Frames(2);
        Engine.KeyUp(KeyCode.Mouse0);
        Frames(10);
    }

    [Fact]
    public void Job15_ShotsHitHeadOrBodyBreakGlassAndStopAtWalls()
    {
        var pl = Scene();
        var b = Make(TeamEnum.team2);
        pl.viewId = 1; b.viewId = 2;
        // Puts b back alive at (0, 1, 5) with the given life, in pl's line of fire, and points the
        // observer camera at pl.
        void Respawn(int life)
        {
            b.RPCReset(true, new Vector3(0, 1, 5), 0);
            b.life = life;
            bs._ObsCamera.ObserverPlayer(pl);
        }
        Respawn(100);
        var score = ((Team)TeamEnum.team1).score;
        pl.RPCSelectGun(1);
        Frames(10);
        Shoot(pl, 0);
        // At pitch 0 one burst takes 20 life.
        Assert.Equal(80f, (float)b.life);
        Respawn(20);
        Shoot(pl, 0);
        // With 20 life the same shot kills: pl's kills and team1's score each go up by one, and
        // the kill line carries the head icon.
        Assert.True(b.dead && pl.Kills == 1 && ((Team)TeamEnum.team1).score == score + 1);
        Assert.Contains("(skull)(head)", hud.KillText.text);
        // a kill more than 2 s after the last is no multikill
        Frames(130);
        Respawn(20);
        // Pitch -6 kills without the head icon.
        Shoot(pl, -6);
        Assert.Contains("(skull) ", hud.KillText.text);
        // multikill is private; after a kill more than two seconds after the last one it stays at
        // 1.
        Assert.Equal(1, typeof(Player).GetField("multikill", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pl));
        Respawn(100);
        var glass = Go("glass").AddComponent<Glass>();
        bs._Game.glasses.Add(glass);
        // Glass at z 2 stands between pl and b; the shot breaks it, so glasses empties and b keeps
        // full life.
        Go("box", glass.transform).AddComponent<BoxCollider>().transform.position = new Vector3(0, 1, 2);
        Shoot(pl, 0);
        Assert.True(b.life == 100 && bs._Game.glasses.Count == 0);
        // A plain collider at the same spot stops the shot, and b stays at 100.
        Go("wall").AddComponent<BoxCollider>().transform.position = new Vector3(0, 1, 2);
        Shoot(pl, 0);
        Assert.Equal(100f, (float)b.life);
    }

    [Fact]
    public void GrenadeIsThrownFallsAndGoesOff()
    {
        var pl = Scene();
        var g = Gun<Grenade>(pl, 3, WeaponGroupE.grenade, 2);
        // Fuse time 2, range 3, damage 10; Init and Reset run before bullet is set.
        g.time = 2; g.range = 3; g.damage = 10;
        g.Init();
        g.Reset();
        g.bullet = Go("b", null, false).AddComponent<GrenadeBullet>();
        g.bullet.gameObject.AddComponent<Rigidbody>();
        g.bullet.explosion = Go("e", g.bullet.transform).transform;
        var foe = Make(TeamEnum.team2);
        foe.RPCReset(true, new Vector3(0, 1, 5), 0);
        bs._ObsCamera.ObserverPlayer(pl);
        pl.RPCSelectGun(3);
        Engine.KeyDown(KeyCode.Mouse0);
        Frames(2);
        // One press throws one grenade: the count goes from 2 to 1, and the bullet carries range
        // 3.
        var b = (GrenadeBullet)Assert.Single(Object.FindObjectsOfType(typeof(GrenadeBullet)));
        Assert.True(g.count == 1 && b.range == 3);
        Frames(60);
        // After 60 frames it rests on the ground past z 2.
        Assert.True(b.pos.y == 0 && b.pos.z > 2);
        Frames(70);
        // The bullet is destroyed when it goes off; foe at z 5 is hurt and the thrower isn't.
        Assert.False(b);
        Assert.True(foe.life < 100 && pl.life == 100);
    }

    [Fact]
    public void DroppedGunIsFoundAndPickedUp()
    {
        var pl = Scene();
        pl.RPCSelectGun(1);
        // G drops the selected gun; AutoBuyRandomWeapons on the nearest shop gives it back.
        Engine.KeyDown(KeyCode.G);
        Frames(1);
        Assert.False(pl.gunsDict[1].haveGun);
        pl.nearestWeaponShop.AutoBuyRandomWeapons();
        Assert.True(pl.gunsDict[1].haveGun);
    }

    [Fact]
    public void MatchWaitsCountsDownPlaysAndRestarts()
    {
        var pl = Scene();
        pl.money = Gun<Money>(pl, 5, WeaponGroupE.secondary, 0);
        var game = bs._Game;
        // Each phase lasts 1, so the match moves through them within the frame counts below.
        game.preMatchLength = game.matchLength = game.finnishLength = 1;
        bs.roomSettings.startMoney = 800;
        Frames(2);
        // With a single player the game waits for more.
        Assert.Equal(Game.GameState.waitPls, game.gameState);
        // a bot of the local player's, as the start makes one: a round start leaves the camera on the player
        var bot = Make(TeamEnum.team2, false);
        bot.Input2.bot = true;
        bot.money = Gun<Money>(bot, 5, WeaponGroupE.secondary, 0);
        // Activating the bot adds a second player, and the pre-match starts.
        bot.gameObject.SetActive(true);
        Frames(2);
        Assert.True(game.gameState == Game.GameState.PreMatch && game.preMatch && game.matchTime < 1);
        Frames(70);
        // Start money of 800 is paid into the Money gun's count when the match starts.
        Assert.True(game.started && pl.money.count == 800);
        // pl is the only team1 player, so its death ends the round and the game moves to finnish.
        pl.RPCDie();
        Frames(70);
        Assert.Equal(Game.GameState.finnish, game.gameState);
        Frames(70);
        // The next round respawns pl and leaves the camera on pl, not on the bot.
        Assert.True(game.started && pl.alive && bs._ObsPlayer == pl);
    }
}
