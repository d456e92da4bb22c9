using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class PlayerTests
{
    class L : Loader { public override void Awake() { } }
    static Hud hud;

    static GameObject Go(string n, Transform p = null, bool a = true)
    {
        var g = new GameObject(n);
        g.SetActive(a);
        if (p) g.transform.SetParent(p, false);
        return g;
    }
    static T Gun<T>(Player pl, int id, WeaponGroupE group, int count) where T : GunBase
    {
        var g = Go("g", pl.transform).AddComponent<T>();
        g.id = id; g.groupNumber = group; g.startCount = count; g.canSelect = true;
        g.Hands = Go("hands", g.transform).AddComponent<Hands>();
        g.Hands.gameObject.AddComponent<Animator>();
        pl.gunsDict[id] = g;
        return g;
    }
    static Player Make(TeamEnum team = TeamEnum.team1, bool active = true)
    {
        var go = Go("pl", null, false);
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
        Engine.prefsFile = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
        bs.hostRoom = new RoomInfo("room");
        bs.roomSettings.gameType = type;
        var game = Go("game").AddComponent<Game>();
        game.res = new GameRes { skullIcon = "(skull)" };
        game.bounds = new Bounds { size = new Vector3(1000, 1000, 1000) };
        Go("obs").AddComponent<ObsCamera>();
        Go("zone").AddComponent<Zone>();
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
        skin.AnimatorParameters = System.Array.ConvertAll(System.Enum.GetNames(typeof(AnimParams)), n => new AnimatorControllerParameter { name = n });
        skin.headTransform = skin.transform;
        skin.transformCache = skin.gameObject.AddComponent<TransformCache>();
        skin.transformCacheOutline = Go("outline", skin.transform).AddComponent<TransformCache>();
        skin.animWalkFactorCurve = skin.animCrouchFactorCurve = AnimationCurve.Linear(0, 1, 1, 1);
        game.playerSkins[0] = skin;
        game.playerClasses = new[] { new PlayerClass { walkSpeed = 4, jump = 5, gravity = 1, q3Speed = 1, q3Decline = 0.9f, q3minVel = 0.01f, playerLife = 100, fallDamageFactor = 1, weightCurve = AnimationCurve.Linear(0, 1, 1, 1),
            weaponGroups = new[] { new WeaponGroup { Group = WeaponGroupE.primary, keyCode = KeyCode.Alpha1 } } } };
        var pl = Make();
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
    }

    [Fact]
    public void Job15_DieWritesKillLineAndDeath()
    {
        var pl = Scene();
        pl.RPCDie();
        Assert.True(pl.dead);
        Assert.Equal(1, pl.Deaths);
        Assert.Contains("(skull)", hud.KillText.text);
    }

    [Fact]
    public void Job16_JoiningPlayerGetsState()
    {
        var pl = Scene();
        pl.RPCAddLife(-40);
        Assert.Equal(60f, (float)pl.life);
        Engine.SendToAll("OnPhotonPlayerConnected", PhotonNetwork.player);
        Assert.Equal(100f, (float)pl.life);
        Assert.Contains("Log: SetTeam team1", Engine.log);
        Assert.Contains("Log: messagePing0", Engine.log); // AnimatorSync's state reached the joiner
        // A remote copy more than 10 away snaps to the serialized position.
        var b = Make(TeamEnum.team2);
        b.pos = pl.pos + Vector3.right * 20;
        var w = new PhotonStream(true, null);
        Serialize(pl, w);
        Serialize(b, new PhotonStream(false, w.ToArray()));
        Assert.Equal(pl.pos, b.pos);
    }
    static void Serialize(Player p, PhotonStream s) => typeof(Player).GetMethod("OnPhotonSerializeView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .Invoke(p, new object[] { s, new PhotonMessageInfo(PhotonNetwork.time) });

    [Fact]
    public void IsEnemyByZombieNoTeamsAndTeam()
    {
        var a = Scene();
        var b = Make(TeamEnum.team1, false);
        var c = Make(TeamEnum.team2, false);
        Assert.False(a.IsEnemy(null));
        Assert.False(a.IsEnemy(a));
        Assert.False(a.IsEnemy(b));
        Assert.True(a.IsEnemy(c));
        b.playerClassPrefab = new PlayerClass { zombie = true };
        Assert.True(a.IsEnemy(b));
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
        Assert.Equal(Vector3.up, a.GetSpawnStartPos(TeamEnum.team1).pos);
        Assert.Equal(Vector3.up * 2, b.GetSpawnStartPos(TeamEnum.team1).pos);
        bs.roomSettings.gameType = GameType.DeathMatch;
        Assert.Equal(Vector3.up * 3, a.GetSpawnStartPos(TeamEnum.team1).pos);
        Assert.Equal(Time.time, bs._Game.spawns[1].spawnTime);
    }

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
        pl.SetLife(1, -1, -1, HumanBodyBones.LeftHand);
        Assert.True(pl.alive && pl.handDamaged);
        pl.SetLife(0, -1, -1, HumanBodyBones.Head);
        Assert.True(pl.dead);
        Assert.False(pl.gunsDict[0].haveGun);
    }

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
        c.tag = "Platform";
        pl.OnTriggerEnter(c);
        Frames(2);
        c.transform.position += Vector3.right * 3;
        Frames(1);
        Assert.Equal(3, pl.pos.x, 2);
        pl.OnTriggerExit(c);
        Assert.Matches("^ess+x$", t.s);
    }

    [Fact]
    public void ReloadMarkerAndClanSpray()
    {
        var pl = Scene();
        pl.RPCSelectGun(1);
        var w = (Weapon)pl.curGun;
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
}
