using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit does not run tests of one collection in parallel, which these tests need because they
/// share the engine's static state.
/// </summary>
[Collection("engine")]
public class HudTests
{
    /// <summary>
    /// Each pass runs one engine frame. Read with the test names, the counts used here fit 60
    /// frames a second; for example, 900 frames fall short of 16 s and 1020 frames pass it.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.RunFrame(); }
    static Text T() => new GameObject().AddComponent<Text>();
    /// <summary>
    /// A Loader whose Awake does nothing, so the loader's own start-up is skipped when the
    /// component is added.
    /// </summary>
    class L : Loader { public override void Awake() { } }
    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// The object is kept inactive while its components and fields are set, so the player's
    /// start-up code finds them filled in when it is activated.
    /// </summary>
    static Player Pl(TeamEnum t, bool active = false)
    {
        var g = new GameObject { layer = 8 };
        g.SetActive(false);
        g.AddComponent<CharacterController>();
        g.AddComponent<PhotonView>().viewID = PhotonNetwork.AllocateViewID();
        var p = g.AddComponent<Player>();
        p.Input2 = g.AddComponent<Input2>();
        p.playerAudioSource = g.AddComponent<AudioSource>();
        p.team = t; p.life = 100;
        p.playerClassPrefab = new PlayerClass { playerLife = 100 };
        g.SetActive(active);
        p.enabled = true; p.dead = false;
        return p;
    }

    /// <summary>
    /// Starts from a cleared engine in offline mode with a host room, then adds the Game component
    /// the other objects look up.
    /// </summary>
    static Game NewGame()
    {
        Engine.Reset();
        PhotonNetwork.offlineMode = true;
        bs.hostRoom = new RoomInfo("room");
        return new GameObject("Game").AddComponent<Game>();
    }

    /// <summary>
    /// The Hud stays inactive until its damage transform and four Text fields exist, and only then
    /// is it switched on. The local player gets a team1 player afterwards.
    /// </summary>
    static Hud NewHud()
    {
        NewGame();
        var go = new GameObject("Hud");
        go.SetActive(false);
        var h = go.AddComponent<Hud>();
        go.AddComponent<PhotonView>();
        h.damage = new GameObject().transform;
        h.KillText = T(); h.chatOutput = T(); h.chatInput = T(); h.centerText = T();
        go.SetActive(true);
        PhotonNetwork.player.pl = Pl(TeamEnum.team1);
        return h;
    }

    [Fact]
    public void ChatTypedWithBackspaceAndEnterIsSent()
    {
        // The typed backspace removes the x, so Enter sends "hi" and closes the chat input within
        // two frames.
        var h = NewHud();
        h.ShowChat(false);
        Engine.Type("hx\bi\n");
        Frames(2);
        Assert.False(Base.chatInputEnabled);
        Assert.EndsWith(": hi\r\n", h.chatOutput.text);
    }

    [Fact]
    public void WriteKeepsFiveLinesOnceAndDropsEachAfter16s()
    {
        // Seven lines l0 to l6 are written, then l6 again. Only the last five stay, and the
        // repeated l6 appears once.
        var h = NewHud();
        for (int i = 0; i < 7; i++)
            h.Write(h.KillText, "l" + i);
        h.Write(h.KillText, "l6");
        Assert.Equal("l2\r\nl3\r\nl4\r\nl5\r\nl6\r\n", h.KillText.text);
        Frames(900);
        Assert.Contains("l6", h.KillText.text);
        Frames(120);
        Assert.Equal("", h.KillText.text);
    }

    [Fact]
    public void CenterTextIsRebuiltEachFrameForItsTime()
    {
        // With two (null) players in PreMatch and 7.5 s left, the text shows "Game starts in 7".
        // The two hits add up to 25.
        var h = NewHud();
        bs._Game.gameState = Game.GameState.PreMatch;
        bs._Game.players.AddRange(new Player[2]);
        bs._Game.matchTime = 7.5f;
        h.CenterText("hi", 1);
        h.DamageDeal(10); h.DamageDeal(15);
        Frames(3);
        var s = h.centerText.text;
        Assert.Contains("25\nGame starts in 7\n", s);
        // "hi" appears exactly once after three frames, so the text is rebuilt each frame rather
        // than appended to.
        Assert.True(s.IndexOf("hi") >= 0 && s.IndexOf("hi") == s.LastIndexOf("hi"));
        // After 70 more frames, the one-second "hi" is gone and the countdown now begins the text.
        Frames(70);
        Assert.StartsWith("Game starts in", h.centerText.text);
        Assert.DoesNotContain("hi", h.centerText.text);
    }

    [Fact]
    public void TeamChatIsTeamOnlyAndHidesMuted()
    {
        // TeamChat is private and reached by reflection. The sender is a team1 mate, then a team2
        // foe.
        var h = NewHud();
        PhotonPlayer P(TeamEnum t)
        {
            var p = new PhotonPlayer(false, 2, "");
            p.pl = Pl(t);
            return p;
        }
        var foe = P(TeamEnum.team2);
        void Say(string s, PhotonPlayer p, bool team) => typeof(Hud).GetMethod("TeamChat", Priv).Invoke(h, new object[] { s, p, team });
        Say("a", P(TeamEnum.team1), true);
        Say("b", foe, true);
        Say("c", foe, false);
        foe.mute = true;
        Say("d", foe, false);
        // Only "a" (a team message from the same team) and "c" (the foe's public message) are
        // shown. The foe's team message and its message sent while muted are not.
        Assert.Matches("^[^\n]*: a\r\n[^\n]*: c\r\n$", h.chatOutput.text);
    }

    [Fact]
    public void GrenadeDamageFallsToHalfAtTheEdge()
    {
        // The thrower and mate both stand 5 to the left. The centre enemy and the glass stand at
        // the blast, and the edge enemy stands 9.9 away inside a range of 10.
        var game = NewGame();
        var mate = Pl(TeamEnum.team1, true);
        var thrower = Pl(TeamEnum.team1, true);
        var centre = Pl(TeamEnum.team2, true);
        var edge = Pl(TeamEnum.team2, true);
        game.players = new List<Player> { thrower, centre, edge, mate };
        new GameObject().AddComponent<ObsCamera>().pl = mate;
        var l = new GameObject().AddComponent<L>();
        l.enabled = false; l.loaderPrefs.enableEffects = false;
        var glass = new GameObject().AddComponent<Glass>();
        game.glasses.Add(glass);
        var gun = new GameObject().AddComponent<Grenade>();
        gun.pl = thrower;
        gun.range = 10; gun.damage = 40; gun.time = 1;
        var at = new Vector3(0, 2, 0);
        centre.pos = glass.pos = at;
        edge.pos = at + Vector3.right * 9.9f;
        thrower.pos = mate.pos = at + Vector3.left * 5;
        var b = new GameObject().AddComponent<GrenadeBullet>();
        typeof(GrenadeBullet).GetField("gun", Priv).SetValue(b, gun);
        b.transform.position = at;
        b.explosion = new GameObject().transform;
        Frames(50);
        // After 50 frames the bullet still exists, and by 70 frames it has gone off, within its 1
        // s time.
        Assert.True(b);
        Frames(20);
        Assert.False(b || glass.gameObject.activeInHierarchy);
        Assert.Empty(game.glasses);
        // The lives are listed in the players' order. The centre loses the full 40 and the edge
        // loses about half. The thrower, at half range, loses 30 from his own grenade, while the
        // mate at the same spot is spared.
        Assert.Equal(new[] { 70, 60, 80, 100 }, game.players.ConvertAll(p => (int)(float)p.life));
        // The centre enemy's private killedBy field, read by reflection, names the thrower.
        Assert.Same(thrower, typeof(Player).GetField("killedBy", Priv).GetValue(centre));
    }

    [Fact]
    public void PropResetsTenSecondsAfterTheLastHit()
    {
        Engine.Reset();
        var go = new GameObject();
        var at = go.transform.position = new Vector3(1, 2, 3);
        var r = go.AddComponent<Rigidbody>();
        var c = go.AddComponent<BoxCollider>();
        var p = go.AddComponent<PhysicObject>();
        var ball = new GameObject().AddComponent<Rigidbody>().gameObject.AddComponent<BoxCollider>();
        // After the first frame the prop rests as a kinematic trigger.
        Frames(1);
        Assert.True(r.isKinematic && c.isTrigger);
        // Hits come at frames 1 and 301. At 360 frames after the last hit the prop is still free,
        // and at 660 frames it has been reset to its starting place, even though it was moved in
        // between.
        p.OnTriggerEnter(ball);
        go.transform.position = Vector3.zero;
        Frames(300);
        p.OnTriggerEnter(ball);
        Frames(360);
        Assert.False(r.isKinematic);
        Frames(300);
        Assert.True(r.isKinematic && c.isTrigger);
        Assert.Equal(at, go.transform.position);
    }

    [Fact]
    public void BreakablePropHit()
    {
        Engine.Reset();
        var p = new GameObject().AddComponent<PhysicObject>();
        var r = p.gameObject.AddComponent<Rigidbody>();
        p.gameObject.AddComponent<BoxCollider>();
        p.breakable = true;
        var ball = new GameObject().AddComponent<Rigidbody>();
        Frames(1);
        // A hit at relative speed 4 leaves the ball at speed 2 and frees the breakable prop from
        // kinematic.
        p.OnCollisionEnter(new Collision { rigidbody = ball, relativeVelocity = Vector3.right * 4 });
        Assert.True(ball.velocity == Vector3.right * 2 && !r.isKinematic);
    }

    [Fact]
    public void Job19_DemoPieces()
    {
        NewGame();
        new GameObject().AddComponent<WireCube>();
        Assert.Empty(Object.FindObjectsOfType(typeof(MeshFilter)));
        new GameObject().AddComponent<GUIEffectPicker>().FX = new[] { new GameObject("boom").AddComponent<Renderer>().transform };
        var t2 = new GameObject().AddComponent<Test2>();
        var pv = t2.gameObject.AddComponent<PhotonView>();
        t2.gameObject.AddComponent<TestInstance>();
        Time.timeScale = 20;
        Frames(1);
        Engine.Click("boom");
        Frames(1);
        // The click on "boom" draws a button, brings timeScale from 20 to 15, and adds a second
        // Renderer.
        Assert.True(Engine.drawn.Contains("Button: boom") && Time.timeScale == 15 && Object.FindObjectsOfType(typeof(Renderer)).Length == 2);
        Engine.Click("useNull");
        Frames(3);
        // After "useNull" and three frames, the first of Test2's private transforms has no parent.
        Assert.Null(((List<Transform>)typeof(Test2).GetField("trs", Priv).GetValue(t2))[0].parent);
        pv.RPC("Test", PhotonTargets.All, 5, new int[0]);
        Assert.Contains("Log: got 5", Engine.log);
        new GameObject().AddComponent<Zone>().radius = 10;
        new GameObject().AddComponent<Camera>().tag = "MainCamera";
        var g = new GameObject();
        g.SetActive(false);
        var m = g.AddComponent<MiniMap>();
        (m.cam = new GameObject().AddComponent<Camera>()).transform.parent = g.transform;
        m.image = g.AddComponent<Renderer>();
        g.SetActive(true);
        m.CreateMapSnapShot();
        // The snapshot scales the map image to 26 by 26 and limits the map camera to the ui layer.
        Assert.True(m.image.transform.localScale == new Vector3(26, 26, 0) && m.cam.cullingMask == 1 << Layer.ui);
    }

    [Fact]
    public void AutoDestroyFreezesAtTimeScaleZero()
    {
        Engine.Reset();
        var a = new GameObject().AddComponent<AutoDestroy>();
        a.time = 1;
        // At time scale 0 the one-second timer does not run, so the object survives 120 frames.
        // Once the scale is back to 1, it is gone within 70 frames.
        Time.timeScale = 0;
        Frames(120);
        Assert.True(a);
        Time.timeScale = 1;
        Frames(70);
        Assert.False(a);
    }

    [Fact]
    public void SettingsPanelEditsPersistAcrossFrames()
    {
        Engine.Reset();
        var t = new GameObject().AddComponent<VarParseGuiTest>();
        t.skin = new GUISkin();
        // a nested field is focused by its label, as the start's click does, then typed into
        foreach (var (label, text) in new[] { ("life", "7"), ("0", "9") })
        {
            Engine.Click(label);
            Frames(1);
            Engine.Type(text);
            Frames(2);
        }
        // user.life and intlist[0] edited, users2's user and sub's source drawn through their fields, pos read-only
        var s = (VarParseGuiTest.Session)typeof(VarParse2).GetField("target", Priv).GetValue(t.test);
        Assert.Equal((57f, 19), (s.user.life, s.intlist[0]));
        foreach (var d in new[] { "TextField: 30", "TextField: two", "Label: pos: {\"x\":0,\"y\":0,\"z\":0}" })
            Assert.Contains(d, Engine.drawn);
    }

    [Fact]
    public void MemCheckWarnsOnGrowth()
    {
        Engine.Reset();
        var m = new GameObject().AddComponent<MemCheck>();
        // An earlier check time and a negative old reading make the first frame run a check that
        // finds the memory larger.
        typeof(MemCheck).GetField("lastCheck", Priv).SetValue(m, -9f);
        typeof(MemCheck).GetField("oldMem", Priv).SetValue(m, -500f);
        Frames(1);
        Assert.Contains(Engine.log, a => a.StartsWith("Warning: Memory increased by"));
    }
}
