/*
 * Runs the main menu as immediate-mode GUI windows for registration, login, guest play, hosting,
 * map selection, room browsing and the end-of-match reward claim. The draw lambdas passed to
 * ShowWindow run on every GUI pass, so locals captured before them (rate, email, repeatPwd,
 * mapListResponse) keep window state between passes. Room data goes from OnReceivedRoomListUpdate
 * into the static roomList, is sorted by orderedRooms, and is then filtered by ValidateRoom in
 * MultiplayerWindow and SelectServerListWindow. Joining sets hostRoom before loading the level,
 * while hosting resets the room through SelectMap and then loads. Update refreshes player and
 * loader values once per elapsed second and turns the EventSystem off while a window is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WebApplication4;
using static bs;
using static bs.Proxy<WebApplication4.IController>;
using static bsNetwork;
using static GuiClasses;
using static ui;

public class Menu : bsNetwork
{
    /// <summary>
    /// Any room whose name is in this list fails ValidateRoom, so it cannot be joined from either
    /// room list.
    /// </summary>
    internal List<string> ignoredRooms = new List<string>();
    /// <summary>
    /// This array starts empty, so orderedRooms yields no rooms until the first room list update
    /// arrives.
    /// </summary>
    static RoomInfo[] roomList = new RoomInfo[0];
    /// <summary>
    /// Sorting puts the highest mpVersion first. Next come rooms that are neither full nor at 10 or
    /// more players, because false sorts before true. Last is room average kd minus the player's
    /// kd, ascending and signed, not absolute. For example, with a player kd of 1.5, rooms at 1.0
    /// and 2.0 get -0.5 and 0.5, so the 1.0 room comes first.
    /// </summary>
    AccessTimer<RoomInfo[]> orderedRooms = new AccessTimer<RoomInfo[]>(1, true, "")
    {
        autoUpdate = () => roomList.OrderByDescending(a => a.sets.mpVersion).ThenBy(a => a.PlayerCount == a.MaxPlayers || !(a.PlayerCount < 10))
        .ThenBy(a => a.averrageKd - _photonPlayer.GetKd(a.sets.gameType)).ToArray(),
        interval = 1
    };

    public Button browserServers, hostGame, settingsButton;
    public Text versionText;

    public void EndGameStatsMatchClaimWindow()
    {
        // The window opens only after a match that earned money. The match score is folded into
        // totalScore and both are reset, so calling this again cannot add the same match twice.
        if (previousRoom != null && (int) _Player.gameScore.money > 0)
        {
            // The key is per map id, so the rating prompt appears once per map in these
            // PlayerPrefs.
            var alreadyVotedKey = "voted:" + previousRoom.Map.id;
            var alreadyVoted = PlayerPrefs.HasKey(alreadyVotedKey);

            _Player.totalScore.Add(_Player.gameScore);

            var curGame = _Player.totalScore;

            _Player.totalScore = new GameStats();

            _Player.gameScore = new GameStats();

            // The star choice lives in this captured local; 0 means no star has been picked yet.
            var rate = 0;

            ShowWindow(() =>
            {
                LabelFormat("{0} by {1}", previousRoom.Map.mapName, previousRoom.Map.userName);

                if (!alreadyVoted && previousRoom.Map.type >= MapType.Public)
                {
                    Label("Rate map and get +200$");

                    using (BeginHorizontal())
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            var content = "";
                            if (GlowButton(content, rate >= i, true, new Color(), null, GetStyle("rateStarButton")))
                            {
                                // mapRated counts only the first star click, so changing from 3 to
                                // 5 stars still counts as one rating.
                                if (rate == 0) curGame.mapRated++;
                                rate = i;
                            }
                        }

                        GUILayout.FlexibleSpace();
                    }

                    // The stored rating is passed doubled, the same way as in the map list.
                    RateLabel(previousRoom.Map.rate * 2);
                }

                curGame.DrawStats();

                if (Button("Claim"))
                {
                    // Stats are filed under the slot indexed by the match's gameType cast to int.
                    _PlayerStats.games[(int) curGame.gameType].Add(curGame);
                    _PlayerStats.totalMoney += curGame.money;

                    _photonPlayer.UpdateValues(false);

                    // A rating is sent only if a star was picked. The voted flag is written before
                    // the request, whatever its outcome. The admin flag is true only for an
                    // admin's 5-star vote.
                    if (rate != 0)
                    {
                        PlayerPrefs.SetInt(alreadyVotedKey, 1);
                        Proxy<IController>.Call(a => a.RateMap(previousRoom.Map.id, rate, admin && rate == 5));
                    }

#pragma warning disable CS0618 // Type or member is obsolete
                    CloseWindow();

                }
            });

        }
    }

    public void ShowRegisterWindow()
    {
        var repeatPwd = "";
        // Each field writes straight back into _PlayerStats or userSettings on every pass, so
        // typed text persists after the window closes.
        win.ShowWindow(() =>
        {
            SetupWindow("Register", 300, 200);
            var name = _PlayerStats.name = TextField("Nick", _photonPlayer.playerName);
            var email = _PlayerStats.email = TextField("Email", _PlayerStats.email);
            var password = userSettings.password = TextField("Password", userSettings.password);
            repeatPwd = TextField("Repeat Password", repeatPwd);

            // The first failing check wins. For example, email "ab" with an empty nick reports
            // "invalid Email".
            var error = email.Length < 3 ? "invalid Email"
                        : name.Length < 3 ? "too short nick"
                        : password.Length < 6 ? "too short password"
                        : password != repeatPwd ? "passwords dont match"
                        : "";

            if (ButtonValidate("Register", error))
            {
                ShowPopup("Loading");
                // OnLoggedIn closes the window on success. On failure, the error message is shown
                // in a popup with win.Back.
                Proxy<IController>.Call(a => a.Register(_PlayerStats2, password), OnLoggedIn, error2 => { ShowPopup(error2.Message,win.Back); }, _PlayerStats2);
            }
        }, true);
    }

    void OnLoggedIn(PlayerStatsHost pl)
    {
        win.CloseWindow();
    }

    public void ShowLoginWindow()
    {
        var email = "";
        win.ShowWindow(() =>
        {
            SetupWindow("Login", 300, 200);

            // If the saved password hashes to loginPassword from an earlier login, the field is
            // hidden and the saved password is reused.
            var password = userSettings.password = HashPassword(userSettings.password) == loginPassword ? userSettings.password : TextField("Password", userSettings.password);
            email = TextField("Email", email);

            // "a@b" with a six-character password passes, while any email containing a space
            // fails.
            var valid = email.Contains("@") && !email.Contains(" ") && email.Length >= 3 && password.Length >= 6;

            if (ButtonValidate("Login", valid ? "" : "wrong input"))
            {
                loginPassword = HashPassword(loginPassword = password);
                Proxy<IController>.Call(a => a.Login(new PlayerStatsLogin { email = email, password = password }), PlayerLogged,
                    error => { loginPassword = null; ShowPopup(error.Message, Back); });

                ui.ShowPopup("Loading");
            }
        }, true);
    }

    public void ShowGuestWindow()
    {
        win.ShowWindow(() =>
        {
            SetupWindow("Play as guest", 300, 200);

            _PlayerStats.name = TextField("Nick", _PlayerStats.name);

            // The Enter button is enabled only while the nick is non-empty.
            if (ButtonValidate("Enter", _PlayerStats.name.Length > 0))
                CloseWindow();
        }, true);
    }

    public void ShowHostGameWindow()
    {
        // The room is reset before the map request, and the first returned map is then
        // auto-selected. An empty MapStat stands in when the list is empty.
        _Loader.InitRoom();

        Proxy<IController>.Call(a => a.GetMaps(isDebug ? OrderBy.Date : OrderBy.Featured, settings.mapVersion, (GameType) (-1), settings.accessLevel), a => SelectMap(a.FirstOrDefault() ?? new MapStat()));

        ShowWindow(() =>
        {
            SetupWindow("Host Game", 600, 600);

            using (ui.BeginHorizontal())
            {
                GUILayout.Label(DrawIcon(room.Map.iconUrl));
                LabelC("Map Name: ", room.Map.mapName);
                LabelC("Game type: ", room.Map.gameType);
            }

            room.SetRoomName(TextField("RoomName", room.Name));

            roomSettings.privateRoom = Toggle(roomSettings.privateRoom, "Private Room");
            // The float slider value is truncated to an int between 1 and 30.
            roomSettings.maxPlayers = (int) HorizontalSlider("Max Players", roomSettings.maxPlayers, 1, 30);

            if (Button("SelectMap"))
                ShowSelectMapWindow(false);

            if (Button("Browse Bundles"))
                _Loader.ShowSelectBundleWindow();

            if (Button("Server Settings"))
                ShowWindow(() =>
                {
                    roomSettings.map.gameType = ToolbarEnum2(roomSettings.gameType);

                    using (StyleGUI(win.unitySkin))
                        room.varParse.UpdateValues(true, false, false, true);
                });

            // Start stays disabled until a map is set. Without a ready connection, offline mode is
            // switched on before loading.
            using (GuiEnabled(roomSettings.map != null))
                if (PhotonNetwork.connectedAndReady ? Button("Start") : Button("Start Offline"))
                {
                    if (!PhotonNetwork.connectedAndReady)
                        PhotonNetwork.offlineMode = true;

                    _Loader.LoadLevel(true);
                }
        });
    }

    public void ShowSelectMapWindow(bool mod)
    {

        var order = OrderBy.Date;
        MapStat[] mapListResponse = null;
        GameType mapGameType = (GameType) (-1);

        ShowWindow(() =>
        {
            SetupWindow("Select Map", 750, 600);

            using (ui.BeginHorizontal())
            {
                using (ui.Center())
                {
                    // The single | draws both toolbars on every pass, even when the first one
                    // changed. A null list forces the first request.
                    if (!mod && ui.ToolbarEnum(ref mapGameType, "", GameType.Custom) | ui.ToolbarEnum(ref order, "") ||
                        mapListResponse == null)
                    {
                        // The list is set to empty before the request, so the null check cannot
                        // re-request on every pass while the reply is pending.
                        mapListResponse = new MapStat[0];
#pragma warning disable CS0612 // Type or member is obsolete
                        Proxy<IController>.Call(a => a.GetMaps(order, settings.mapVersion,
                            mod ? GameType.Custom : mapGameType, settings.accessLevel),
                            a => mapListResponse = a);
                    }

                    GUI.enabled = true;
                }

            }

            using (ui.BeginHorizontal())
            {
                foreach (var mapStat in mapListResponse)
                {
                    using (ui.BeginVerticalStyle(guistyles.box))
                    {
                        GUILayout.Label(mapStat.userName);

                        RateLabel(mapStat.rate * 2);

                        if (ui.ButtonLayout(new GUIContent(
                            Base.Concat(mapStat.mapName, "(", mapStat.ViewCount.viewCountTotal, ")"), DrawIcon(mapStat.iconUrl)),
                            "SelectMapWindow.Button"))
                        {
                            if (mod)
                                room.sets.mapMods.Add(mapStat);
                            else
                            {
                                SelectMap(mapStat);
                            }
                            Back();
                        }
                    }

                    // Positions 3, 7, 11 and so on call Split, which puts four maps per row.
                    if (mapListResponse.IndexOf(mapStat) % 4 == 3)
                        ui.Split();
                }
                GUILayout.FlexibleSpace();
            }

            // The back button area is replaced by a "Load Map from file" button, which goes back
            // after loading.
            win.backButton = delegate
            {
                if (Button("Load Map from file"))
                {
#pragma warning disable CS0612 // Type or member is obsolete
                    _Loader.LoadMapFromFile();
                    Back();
                }
            };
        });
    }

    private static void SelectMap(MapStat a)
    {
        _Loader.InitRoom();

        room.sets.map = a;

        room.CustomProperties = a.customProperties;

        // privateRoom is read after InitRoom and restored after UpdateValues, so the flag survives
        // whatever UpdateValues assigns.
        var privateRoom = room.privateRoom;

        room.varParse.UpdateValues(false, false, true);

        room.privateRoom = privateRoom;
    }

    public void MultiplayerWindow()
    {
        // Friend lookup runs only for a non-empty list, and sends the ids as strings.
        if (_PlayerStats.friends.Count > 0)
            PhotonNetwork.FindFriends(_PlayerStats.friends.Select(a => a.id.ToString()).ToArray());

        ShowWindow(() =>
        {

            DrawFriends();

            // There is one quick-join button per game type. GroupBy keeps source order, so each
            // button joins the best-ranked valid room of that type.
            foreach (var f in orderedRooms.value.Where(a => ValidateRoom(a)).GroupBy(a => a.sets.gameType))
            {
                if (GUILayout.Button(f.Key + ""))
                    JoinRoom(f.FirstOrDefault());
            }

            if (Button("Server List"))
                SelectServerListWindow();
        });
    }

    static void DrawFriends()
    {
        using (BeginVertical("friends"))
            foreach (var a in _PlayerStats.friends)
            {
                if (GUILayout.Button(a.name))
                {
                    ShowWindow(() =>
                    {
                        GUILayout.Label(a.name);

                        if (Button("Remove"))
                            bs._PlayerStats.friends.Remove(a);

                        // Join is enabled only when the friend is in a room that is present in the
                        // current room list.
                        if (ButtonValidate("Join Game", a.frinendInfo != null && a.frinendInfo.IsInRoom && PhotonNetwork.GetRoomList().Any(r => r.Name == a.frinendInfo.Room)))
                            JoinRoom(PhotonNetwork.GetRoomList().FirstOrDefault(r => r.Name == a.frinendInfo.Room));
                    });
                }
            }
    }

    public void SelectServerListWindow()
    {
        ShowWindow(() =>
        {
            SetupWindow(700, 600);

            using (BeginHorizontal())
            {
                // The rooms are read once per pass, so every column uses the same snapshot and the
                // rows line up.
                var rooms = ((RoomInfo[])orderedRooms);
                DrawRow("Name", rooms, a => GUILayout.Label(a.Name));
                DrawRow("MapName", rooms, a => GUILayout.Label(a.Map.mapName));
                DrawRow("Icon", rooms, a => GUILayout.Label(DrawIcon(a.Map.iconUrl)));
                DrawRow("GameType", rooms, a => GUILayout.Label(a.sets.gameType + ""));

                DrawRow("", rooms, roomInfo =>
                {
                    if (ButtonValidate("Join", ValidateRoom(roomInfo)))
                        JoinRoom(roomInfo);
                    
                    if (Button("Info"))
                        ShowWindow(() =>
                        {
                            SetupWindow("Server Info", 300, 400);
                            if (ButtonValidate("Join", ValidateRoom(roomInfo)))
                                JoinRoom(roomInfo);
                            
                            roomInfo.varParse.DrawGui();
                        });
                });
            }
        });
    }

    private static void JoinRoom(RoomInfo roomInfo)
    {
        // Room properties are parsed before hostRoom is set. LoadLevel(false) is the joining path,
        // while hosting calls LoadLevel(true).
        roomInfo.varParse.UpdateValues();
        
        hostRoom = roomInfo;
        _Loader.LoadLevel(false);
    }

    public void OnReceivedRoomListUpdate()
    {
        // Each room's properties are reparsed so that sets, which sorting and ValidateRoom read,
        // matches the new list.
        roomList = PhotonNetwork.GetRoomList();

        foreach (var a in roomList)
            a.varParse.UpdateValues(false, false, true);
    }

    public bool ValidateRoom(RoomInfo r)
    {
        // A room is joinable only if all of these hold: its mpVersion is no newer than ours, it is
        // not full, it is not ignored, and both its map and every asset bundle meet our access
        // level.
        return r.sets.mpVersion <= settings.mpVersion
                 && r.PlayerCount != r.MaxPlayers
                 && !ignoredRooms.Contains(r.Name)
                 && r.sets.map.accessLevel >= settings.accessLevel && r.sets.assetBunddles.All(a => a.accesLevel >= settings.accessLevel);
    }

    void SaveProfile()
    {
        // No success callback is given, and errors are dropped.
        Proxy<IController>.Call(a => a.Save(_PlayerStats2, userSettings.password), null, s =>
        {
        });
    }

    void Update()
    {
        Base.lockCursor = false;
        _Loader.menuLoaded = true;
        PhotonNetwork.playerName = _PlayerStats2.id.ToStringC();

        if (KeyDebugDown(KeyCode.Alpha1, "server Save Profile"))
            SaveProfile();

        // Player and loader values are refreshed only when TimeElapsed(1) reports that a second
        // has passed.
        if (Base.TimeElapsed(1))
        {
            _photonPlayer.UpdateValues(false);
            _Loader.varParse.UpdateValues(false, false);
        }

        // uGUI input is disabled whenever a window is active.
        if (_EventSystem != null)
            _EventSystem.enabled = !win.active;
    }
}
