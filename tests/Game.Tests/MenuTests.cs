/*
 * Menu tests that boot scene "1" with a Loader, Settings, Input2, Window and Menu on one object.
 * That object runs against a temp site holding two maps, a Controller proxy over it and a new
 * prefs file. The tests then drive the GUI by clicking labelled buttons and typing into fields.
 * Boot stores the Menu in a static field the tests use afterwards, so each test here calls Boot
 * first. After each click or key the helpers pump frames, so the window code reacts before the
 * assertions read Engine.drawn and the log.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using WebApplication4;
using Xunit;

[Collection("engine")]
public class MenuTests
{
    /// <summary>
    /// data sits three levels above the test output; Boot fills site with a temp folder path that
    /// has no trailing slash, so later paths add "/" themselves.
    /// </summary>
    static string data = AppContext.BaseDirectory + "../../../data/", site;
    static Menu menu;

    static void Boot()
    {
        Engine.Reset();
        // A new prefs file holding an empty JSON object, so saved logins and stats from other runs
        // don't leak in.
        File.WriteAllText(Engine.prefsFile = Path.GetTempFileName(), "{}");
        site = Directory.CreateTempSubdirectory().FullName;
        var maps = Path.GetFullPath(data + "../../../site/maps/");
        Directory.CreateDirectory(site + "/maps/DeathMatch");
        foreach (var f in new[] { "room.bsp", "DeathMatch/yard.bsp" }) File.Copy(maps + f, site + "/maps/" + f);
        bs.Proxy<IController>.server = new Controller(site);
        // mainSite points at the site folder above maps, not at the temp copy.
        Base.mainSite = new Uri(maps + "../").AbsoluteUri;
        // Any room from an earlier test is left and offline mode is turned off before the menu
        // starts.
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.offlineMode = false;
        bs._PlayerStats2.stats = new PlayerStats();
        Engine.scenes["1"] = () =>
        {
            var g = new GameObject("Loader");
            // Components go onto an inactive object, so Loader and Menu start up at
            // SetActive(true), after settingsPrefab, Input2 and logGuiText are set.
            g.SetActive(false);
            var l = g.AddComponent<Loader>();
            l.settingsPrefab = g.AddComponent<Settings>();
            l.Input2 = g.AddComponent<Input2>();
            l.logGuiText = g.AddComponent<GUIText>();
            g.AddComponent<Window>();
            menu = g.AddComponent<Menu>();
            g.SetActive(true);
        };
        SceneManager.LoadScene("1");
        // Seventy frames give the menu's start-up time to settle before a test acts.
        Frames(70);
    }

    static void Frames(int n)
    {
        while (n-- > 0) Engine.RunFrame();
    }
    /// <summary>
    /// By default two frames pass after the click, so it is handled and the GUI redrawn; slower
    /// steps pass a larger n.
    /// </summary>
    static void Click(string text, int n = 2)
    {
        Engine.Click(text);
        Frames(n);
    }
    /// <summary>
    /// The field is clicked by its label to focus it first; text may hold "\b" characters, which
    /// the tests use to erase existing text.
    /// </summary>
    static void Type(string label, string text)
    {
        Click(label);
        Engine.Type(text);
        Frames(1);
    }
    /// <summary>
    /// (BindingFlags)36 is Instance (4) | NonPublic (32), so this reads private instance fields.
    /// </summary>
    static object Field(object o, string name) => o.GetType().GetField(name, (BindingFlags)36).GetValue(o);
    /// <summary>
    /// First throws when no listed room has that name.
    /// </summary>
    static RoomInfo Listed(string n) => PhotonNetwork.GetRoomList().First(a => a.Name == n);
    /// <summary>
    /// Engine.drawn holds whole strings such as "Button: Enter", so this is an exact match.
    /// </summary>
    static bool Drawn(string s) => Engine.drawn.Contains(s);

    [Fact]
    public void Accounts()
    {
        Boot();
        menu.ShowGuestWindow();
        Frames(1);
        Assert.True(Drawn("Button: Enter"));
        GuiClasses.CloseWindow();
        menu.ShowRegisterWindow();
        Frames(1);
        Assert.True(Drawn("Label: invalid Email"));
        // Repeat Password gets "secret" here and "1" below, which appends to "secret1", so the
        // first Register goes through with matching passwords.
        Type("Nick", "bob");
        Type("Email", "b@x.org");
        Type("Password", "secret1");
        Type("Repeat Password", "secret");
        Assert.True(Drawn("Label: passwords dont match"));
        Type("Repeat Password", "1");
        Click("Register");
        // The same email registered a second time is refused with an already-registered label.
        menu.ShowRegisterWindow();
        Type("Repeat Password", "secret1");
        Click("Register");
        Assert.True(Drawn("Label: Email b@x.org is already registered"));
        Click("OK");
        // The 50 is zeroed before the login, and the login expects 50 back, so the stats saved
        // during these two frames return with the account.
        bs._PlayerStats.totalMoney = 50;
        Engine.KeyDown(KeyCode.LeftShift);
        Engine.KeyDown(KeyCode.Alpha1);
        Frames(2);
        bs._PlayerStats.totalMoney = 0;
        menu.ShowLoginWindow();
        Type("Password", "x");
        Type("Email", "x@x.org");
        Click("Login");
        Assert.True(Drawn("Label: Unknown email x@x.org"));
        Click("OK");
        menu.ShowLoginWindow();
        Type("Password", "\b");
        Type("Email", "b@x.org");
        Click("Login");
        Assert.False(GuiClasses.win.active);
        Assert.Equal(50, bs._PlayerStats.totalMoney);
        // a remembered password logs in again
        menu.ShowLoginWindow();
        Type("Email", "b@x.org");
        Click("Login");
        Assert.False(GuiClasses.win.active);
        menu.ShowGuestWindow();
        // Thirty backspaces clear the current nick before "guest" is typed; 70 frames after Enter
        // give the stats time to be saved.
        Type("Nick", new string('\b', 30) + "guest");
        Click("Enter", 70);
        // The stats are saved as JSON under the "stats" prefs key, with the name field set.
        Assert.Contains("\"name\":\"guest\"", PlayerPrefs.GetString("stats"));
    }

    [Fact]
    public void HostMapsBundles()
    {
        Boot();
        menu.ShowHostGameWindow();
        Click("Server Settings");
        Click("TeamDeathMatch");
        // The backspace erases the existing value before 800 is typed.
        Type("startMoney", "\b800");
        Assert.Equal(GameType.TeamDeathMatch, bs.roomSettings.gameType);
        Click("Back");
        Click("SelectMap");
        Click("DeathMatch", 3);
        // The DeathMatch list shows yard only, not room, which sits directly under maps.
        Assert.False(Drawn("Button: room(0)"));
        Click("yard(0)");
        Assert.Equal("yard", bs.room.Map.mapName);
        // The file dialog returns this path; the chosen map is copied under uploads/maps and its
        // uid is set to the same URL.
        OpenFileDialog.path = site + "/maps/room.bsp";
        Click("SelectMap");
        Click("Load Map from file", 3);
        Assert.Equal(site + "/uploads/maps/room.bsp", bs.mapStats.sceneUrl);
        Assert.Equal(bs.mapStats.sceneUrl, bs.mapStats.uid);
        Click("Browse Bundles");
        OpenFileDialog.path = data + "props.unity3dBundle";
        Click("Load Bundle from file");
        // The props bundle is refused with a scenes-not-found message as the first drawn line,
        // which OK then closes.
        Assert.Contains("scenes not found", Engine.drawn[0]);
        Click("OK");
        Click("Browse Bundles");
        OpenFileDialog.path = data + "yard.unity3dBundle";
        Click("Load Bundle from file", 3);
        Assert.Equal("yard.unity3dBundle", bs.mapStats.assetBunddles.Single().name);
        Type("RoomName", new string('\b', 30) + "arena");
        // A fake player already in a room named arena makes the hosted name take a digit suffix,
        // as the pattern expects.
        PhotonNetwork.JoinFakePlayer("ann", "arena");
        bs._Loader.HostGameRoom();
        Frames(2);
        Assert.Matches("^arena[0-9]$", PhotonNetwork.room.Name);
        Assert.Equal(800, PhotonNetwork.room.sets.startMoney);
    }

    [Fact]
    public void FindAndJoin()
    {
        Boot();
        // A fake player named 77 sits in a room named ann; the friend with id 77 is then expected
        // to report that room.
        PhotonNetwork.JoinFakePlayer("77", "ann");
        bs._PlayerStats.friends.Add(new Friend { id = 77, name = "ann" });
        menu.ShowHostGameWindow();
        menu.MultiplayerWindow();
        Frames(2);
        Assert.Equal("ann", bs._PlayerStats.friends[0].frinendInfo.Room);
        // The room is changed to "private" before joining through the friend; the test asks only
        // that no exception is logged.
        bs._PlayerStats.friends[0].frinendInfo.Room = "private";
        Click("ann");
        Click("Join Game");
        Assert.DoesNotContain(Engine.log, a => a.StartsWith("Exception"));
        bs._Loader.HostGameRoom();
        Frames(2);
        menu.OnReceivedRoomListUpdate();
        var r = Listed(bs.room.Name);
        Assert.True(menu.ValidateRoom(r));
        Assert.False(menu.ValidateRoom(Listed("ann")));
        // ValidateRoom refuses a room whose mpVersion differs; setting it back to 0 lets the next
        // filter be tested on its own.
        r.sets.mpVersion = 9;
        Assert.False(menu.ValidateRoom(r));
        r.sets.mpVersion = 0;
        // ignoredRooms is private, so it is read through Field and used as a plain IList.
        var ignored = (System.Collections.IList)Field(menu, "ignoredRooms");
        ignored.Add(r.Name);
        Assert.False(menu.ValidateRoom(r));
        ignored.Clear();
        // A bundle at Dev access level makes the room fail; the list is cleared again afterwards.
        r.sets.map.assetBunddles.Add(new Bundle { accesLevel = AccessLevel.Dev });
        Assert.False(menu.ValidateRoom(r));
        r.sets.map.assetBunddles.Clear();
        GuiClasses.CloseWindow();
        menu.SelectServerListWindow();
        Frames(70);
        Click("Join");
        Assert.Equal(r.Name, bs.hostRoom.Name);
        // After nine more fake players join, the same room fails validation, so the player count
        // is one of its checks.
        for (var i = 0; i < 9; i++) PhotonNetwork.JoinFakePlayer("p" + i);
        Assert.False(menu.ValidateRoom(Listed(r.Name)));
    }

    /// <summary>
    /// Claims end-of-game stats twice: each claim adds the shown money and kills to the player's
    /// stats. The "Rate map and get +200$" offer appears only on the first pass, and the map's rate
    /// counts one vote.
    /// </summary>
    [Fact]
    public void ClaimRatesMapOnce()
    {
        Boot();
        var pl = PhotonNetwork.player.pl = new GameObject("Player").AddComponent<Player>();
        menu.ShowHostGameWindow();
        Frames(2);
        // The rate check at the end looks up previousRoom's map id, so it is set to the current
        // room first.
        bs.previousRoom = bs.room;
        for (var i = 0; i < 2; i++)
        {
            var score = (GameStats)Field(pl, "gameScore");
            score.money = 300;
            score.kills.count = 2;
            menu.EndGameStatsMatchClaimWindow();
            Frames(1);
            Assert.Equal(i == 0, Drawn("Label: Rate map and get +200$"));
            Assert.True(Drawn("Label: Kills 2 Deaths 0 Zombie kills 0 Money 300$"));
            // Ticks the rate box before Claim.
            Click("[ ]");
            Click("Claim");
        }
        // Two claims of 300 give 600.
        Assert.Equal(600, bs._PlayerStats.totalMoney);
        // Kills add up in games[0]: 2 + 2 = 4.
        Assert.Equal(4, bs._PlayerStats.games[0].kills.count);
        Assert.Equal(1, bs.Proxy<IController>.server.GetMaps(OrderBy.Date, 0, (GameType)(-1), AccessLevel.Public).First(a => a.id == bs.previousRoom.Map.id).rate);
    }

    /// <summary>
    /// A bundle with id 1 added to Loader's private defaultBundles makes OnInspectorGUI draw the
    /// duplicate-id label, so the list already holds that id.
    /// </summary>
    [Fact]
    public void InspectorDuplicateIds()
    {
        Boot();
        var l = bs._Loader;
        ((System.Collections.IList)Field(l, "defaultBundles")).Add(new Bundle { id = 1 });
        l.OnInspectorGUI();
        Assert.True(Drawn("Label: dublicate id in assetbundles"));
    }
}
