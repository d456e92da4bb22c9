/*
 * Runs the game's startup inside a simulated engine and checks the log lines, the drawn GUI lines,
 * the player prefs and the static state it leaves behind. Each test calls Boot, which resets the
 * engine, builds scene "1" by hand, loads it and advances frames. Frames then drives later
 * updates. UpdateChecked polls the log, because the update check finishes on a worker thread.
 * Engine, Base, Web and bs are static and shared, and the "engine" collection makes these tests
 * run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class StartupTests
{
    /// <summary>
    /// Walks up from the test output directory until it finds a folder holding site/dead cop.json.
    /// It returns that site folder as a file URI.
    /// </summary>
    static string Site()
    {
        var d = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "site", "dead cop.json"))) d = Path.GetDirectoryName(d);
        // The trailing slash lets callers append a file name directly, as the first test does with
        // "dead cop.json".
        return new Uri(Path.Combine(d, "site") + "/").AbsoluteUri;
    }

    // Scene "1" as the start builds it: Settings, then Loader with Input2, log text and console.
    static Loader Boot(int version = 1, Action prefs = null, bool methodLog = false, string site = null)
    {
        Engine.Reset();
        Engine.prefsFile = Path.GetTempFileName();
        File.WriteAllText(Engine.prefsFile, "{}");
        // The prefs callback runs after the fresh prefs file exists and before the scene loads, so
        // the values it seeds are in place when startup reads them.
        prefs?.Invoke();
        Base.mainSite = site ?? Site();
        Loader l = null;
        // The closure assigns l when the scene loads, which is how Boot returns the Loader it
        // created.
        Engine.scenes["1"] = () =>
        {
            var s = new GameObject("Settings").AddComponent<Settings>();
            s.version = version;
            s.enableMethodLog = methodLog;
            var g = new GameObject("Loader");
            // Unity defers Awake on an inactive object. Keeping Loader inactive means its fields
            // are already set when it is activated below.
            g.SetActive(false);
            l = g.AddComponent<Loader>();
            l.settingsPrefab = s;
            l.Input2 = g.AddComponent<Input2>();
            l.logGuiText = g.AddComponent<GUIText>();
            new GameObject("Console").AddComponent<GameConsole>();
            g.SetActive(true);
        };
        SceneManager.LoadScene("1");
        Frames(3);
        return l;
    }

    static void Frames(int n)
    {
        for (var i = 0; i < n; i++) Engine.RunFrame();
    }

    // The update check reads device.updateFile on a worker thread: wait for it up to ten seconds.
    static void UpdateChecked(string text = "no new update")
    {
        // The loop ends after ten seconds or once any log line contains text. A timeout does not
        // fail the test by itself; the asserts that follow catch it.
        for (var t = DateTime.Now; DateTime.Now - t < TimeSpan.FromSeconds(10) && !Engine.log.ToArray().Any(a => a.Contains(text));)
        {
            Frames(1);
            System.Threading.Thread.Sleep(5);
        }
    }

    [Fact]
    public void StartupReadsConfigAndSavesPlayDay()
    {
        // With no web server the ping fails and the game goes offline; with one it stays online.
        bs.Proxy<WebApplication4.IController>.server = null;
        Web.offline = false;
        Boot();
        Frames(5);
        Assert.True(Web.offline);
        bs.Proxy<WebApplication4.IController>.server = new WebApplication4.Controller(new Uri(Site()).LocalPath);
        Web.offline = false;
        Boot();
        Frames(5);
        Assert.False(Web.offline);
        Assert.Contains("Log: Loader Awake ", Engine.log);
        Assert.False(Base.settings.debug);
        Assert.Equal(AccessLevel.Public, Base.settings.accessLevel);
        Assert.Equal(new[] { "local-app-1", "local-app-2" }, Base.config.appIds);
        Assert.Equal(Loader.curDay, PlayerPrefs.GetInt("startDay"));
        // The prefs start empty, so this first version-1 boot counts as play 1.
        Assert.Equal(1, PlayerPrefs.GetInt("playCountVer1"));
        UpdateChecked();
        Assert.DoesNotContain(Engine.log.ToArray(), a => a.StartsWith("Exception"));
        Assert.Contains("Log: no new update available 9 0", Engine.log.ToArray());
        Assert.Equal(9, PlayerPrefs.GetInt("update3"));
        // A site with no update file: the check ends without an exception.
        var d = Directory.CreateTempSubdirectory().FullName;
        File.Copy(new Uri(Site() + "dead cop.json").LocalPath, Path.Combine(d, "dead cop.json"));
        Boot(site: new Uri(d + "/").AbsoluteUri);
        UpdateChecked("update check");
        Frames(2);
        Assert.Contains(Engine.log.ToArray(), a => a.StartsWith("Log: update check System.Net.WebException"));
        Assert.DoesNotContain(Engine.log.ToArray(), a => a.StartsWith("Exception"));
    }

    [Fact]
    public void OldVersionPlayedLongIsBlockedForGood()
    {
        // Version 1 with 21 plays opens no window. Version 0 with 21 plays stays blocked: even
        // after its window is closed, the update label is drawn and W is ignored.
        Boot(1, () => PlayerPrefs.SetInt("playCountVer1", 21));
        Assert.False(GuiClasses.win.active);
        var l = Boot(0, () => PlayerPrefs.SetInt("playCountVer0", 21));
        GuiClasses.CloseWindow();
        Engine.KeyDown(KeyCode.W);
        Frames(1);
        Assert.Equal(new[] { "Label: Please update your game at:" + Site() }, Engine.drawn);
        Assert.False(l.Input2.GetKey(KeyCode.W));
    }

    [Fact]
    public void ConnectRotatesAppIdsPastRefusedOneAndJoinsRoom()
    {
        var l = Boot();
        // The empty first id is refused with InvalidAuthentication. The 200 frames give Connect
        // time to move on to "local-app-2" and connect.
        Base.config.appIds = new[] { "", "local-app-2" };
        Frames(200);
        Assert.Contains("Error: OnConnectionFail:InvalidAuthentication", Engine.log);
        Assert.Equal("local-app-2", PhotonNetwork.PhotonServerSettings.AppID);
        Assert.Equal(ConnectionState.Connected, PhotonNetwork.connectionState);
        l.InitRoom();
        bs.hostRoom.sets.maxPlayers = 7;
        l.HostGameRoom();
        Frames(2);
        Assert.Same(PhotonNetwork.room, bs.previousRoom);
        Assert.Equal(7, bs.roomSettings.maxPlayers);
    }

    [Fact]
    public void MethodLogLogsGameCalls()
    {
        Boot(methodLog: true).ShowSettingsWindow();
        Assert.Contains("Log: call Loader.ShowSettingsWindow", Engine.log);
    }

    [Fact]
    public void DebugKeyShowsOverlayAndConsoleMergesRepeats()
    {
        var l = Boot();
        // With debug on, an update found later would be downloaded: let the check end first.
        UpdateChecked();
        // D alone leaves debug off. Holding LeftShift and then pressing D turns it on.
        Engine.KeyDown(KeyCode.D);
        Frames(1);
        Assert.False(Base.settings.debug);
        Engine.KeyDown(KeyCode.LeftShift);
        Engine.KeyDown(KeyCode.D);
        // Two identical errors are merged into the single console line "(2)Error:boom".
        Debug.LogError("boom");
        Debug.LogError("boom");
        Frames(1);
        Assert.True(Base.isDebug);
        Assert.Matches("^version:1 Error:[0-9]+ ", l.logGuiText.text);
        l.ShowConsoleLogWindow();
        // After the log window opens and F1 is released, the GameConsole component is disabled,
        // while the window's text field shows the merged line.
        Engine.KeyUp(KeyCode.F1);
        Frames(2);
        Assert.False(bs._GameConsole.enabled);
        Assert.Contains(Engine.drawn, a => a.StartsWith("TextField: ") && a.Contains("(2)Error:boom"));
    }

    [Fact]
    public void SettingsWindowDrawsSavesAndAppliesFields()
    {
        var l = Boot();
        l.ShowSettingsWindow();
        Frames(1);
        Assert.Contains("Button: Setup Keyboard", Engine.drawn);
        Assert.Contains("Toggle: [x] enableEffects", Engine.drawn);
        Assert.DoesNotContain(Engine.drawn, a => a.Contains("password") || a.Contains("alternativeCursor"));
        Engine.Click("enableEffects");
        // Each click flips a toggle: enableEffects goes off and vsync goes on. The fixed delta is
        // 0.02 at the default physQuality and 0.04 at 1.
        Engine.Click("vsync");
        Frames(2);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(0.02f, AutoQuality.getFixedDelta);
        l.loaderPrefs.physQuality = 1;
        Assert.Equal(0.04f, AutoQuality.getFixedDelta);
        // A fresh prefs object filled from the "SettingsWindow" values shows that the clicks were
        // saved, not only applied.
        var saved = new LoaderSettingsPrefs();
        new VarParse2(saved, "SettingsWindow").UpdateValues();
        Assert.False(saved.enableEffects);
        Assert.Equal(Vsync.vsync, saved.vsync);
    }

    [Fact]
    public void KeyBindingsLookUpAlternativesRebindAndSurviveBadJson()
    {
        var i = Boot().Input2;
        i.InitDict();
        Assert.Equal("1x", Input2.Buttons[(int)KeyCode.A].s);
        // The up arrow is an alternative for W. Setting bot makes GetKey return false for it.
        Engine.KeyDown(KeyCode.UpArrow);
        Frames(1);
        Assert.True(i.GetKey(KeyCode.W));
        i.bot = true;
        Assert.False(i.GetKey(KeyCode.W));
        i.bot = false;
        bs._Loader.ShowSettingsWindow();
        // Focusing the sprayText field sets disable on Input2.
        Engine.Click("sprayText");
        Frames(2);
        Assert.True(i.disable);
        GuiClasses.CloseWindow();
        Engine.KeyUp(KeyCode.UpArrow);
        GuiClasses.ShowWindow(i.SetupKeyboardWindow);
        Frames(1);
        Engine.Click("W");
        Frames(1);
        // Escape cancels the pending rebind, so the button still reads W.
        Engine.KeyDown(KeyCode.Escape);
        Frames(2);
        Engine.KeyUp(KeyCode.Escape);
        Assert.Contains("Button: W", Engine.drawn);
        Engine.Click("W");
        Frames(2);
        Assert.Contains("Label: Press Any Key", Engine.drawn);
        // E is pressed and never released, so after W is rebound to E and the dictionary is
        // reloaded, GetKey(W) is true.
        Engine.KeyDown(KeyCode.E);
        Frames(2);
        GuiClasses.CloseWindow();
        i.InitDict();
        Frames(1);
        Assert.True(i.GetKey(KeyCode.W));
        // Bad JSON in "keys" is logged as an error, and the existing binding keeps working.
        PlayerPrefs.SetString("keys", "{bad");
        i.InitDict();
        Assert.Contains(Engine.log, a => a.StartsWith("Error:"));
        Assert.True(i.GetKey(KeyCode.W));
    }
}
