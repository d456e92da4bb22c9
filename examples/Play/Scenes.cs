/*
 * Builds in code the objects that the game's scenes would hold. Register points Base.mainSite and
 * the server proxy at the local site folder and maps scene names to builder functions in
 * Engine.scenes. Scene1 makes the menu's settings, input, console, window, Loader and Menu. Game
 * makes the camera, HUD, level editor prefabs and a player prefab kept in the static playerPrefab,
 * then spawns the local player from it. Trial clones that prefab and the LevelEditor's prefabs, so
 * it needs Game to have run. Most objects go through Make so their fields are set before they
 * wake.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes' objects as the scenes hold them; missing art is left empty.
static class Scenes
{
    public static void Register(string site)
    {
        Base.mainSite = new System.Uri(site + "/").AbsoluteUri;
        // Server calls through the proxy go to a Controller that reads the same folder.
        bs.Proxy<WebApplication4.IController>.server = new WebApplication4.Controller(site);
        Engine.scenes["1"] = Scene1;
        Engine.scenes[Map.gameScene] = Game;
        Engine.scenes["BspTest"] = () => Make<BspTest>("BspTest", b =>
        {
            // BspTest gets the bytes of the site's maps/room.bsp in its asset before it wakes,
            // plus a bs_mesh child.
            b.bAsset = new TextAsset { bytes = System.IO.File.ReadAllBytes(site + "/maps/room.bsp") };
            Go<bs_mesh>("bs_mesh", b.transform);
        });
        Engine.scenes["VarParseGuiTest"] = () => Make<VarParseGuiTest>("VarParseGuiTest", v => v.skin = new GUISkin());
    }

    // Builds an object inactive, sets its fields, then wakes it, as a scene's serialized object is.
    static T Make<T>(string name, System.Action<T> set = null, bool active = true) where T : Component
    {
        var g = new GameObject(name);
        // Unity delays Awake for components added to an inactive object until it is activated, so
        // set runs first.
        g.SetActive(false);
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        // With active false, as Item passes, the object stays dormant as a prefab for Instantiate.
        g.SetActive(active);
        return c;
    }

    static T Go<T>(string name, Transform parent = null) where T : Component
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent, false);
        // Every GameObject already has a Transform, which AddComponent can't add again, so an
        // existing component is returned first.
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    static void Scene1()
    {
        var settings = Make<Settings>("Settings", s => s.version = 1);
        var input = Make<Input2>("Input2");
        Make<GameConsole>("GameConsole");
        Make<Window>("Window");
        Make<Loader>("Loader", l =>
        {
            // The Settings and Input2 objects made above become the Loader's references.
            l.settingsPrefab = settings;
            l.Input2 = input;
            l.logGuiText = l.gameObject.AddComponent<GUIText>();
            l.gameObject.AddComponent<MemCheck>();
        });
        Make<Menu>("Menu", m =>
        {
            m.versionText = new GameObject("versionText").AddComponent<Text>();
            m.browserServers = Button(m.MultiplayerWindow);
            m.hostGame = Button(m.ShowHostGameWindow);
            // bs._Loader is read here, after the Loader above has been made and woken.
            m.settingsButton = Button(bs._Loader.ShowSettingsWindow);
        });
    }

    static Button Button(UnityEngine.Events.UnityAction onClick)
    {
        // The button's object is named after the handler's method.
        var b = new GameObject(onClick.Method.Name).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    // A level item prefab: inactive, networked, with its bounds.
    static T Item<T>(System.Action<T> set = null) where T : ItemBase => Make<T>(typeof(T).Name, i =>
    {
        i.gameObject.AddComponent<PhotonView>();
        // The bounds child carries the item's size, and Solid puts the collider on it.
        i.boundsTr = Go<Transform>("bounds", i.transform);
        i.light = i.gameObject.AddComponent<Light>();
        set?.Invoke(i);
    }, false);

    // A collider the size of the item's model (none without one).
    static void Solid(ItemBase i)
    {
        // Scale starts at zero; Trial sizes its glass and wall clones to 2 by 3 by 0.2.
        i.boundsTr.localScale = Vector3.zero;
        i.boundsTr.gameObject.AddComponent<BoxCollider>();
    }

    static void Game()
    {
        Make<ObsCamera>("ObsCamera", o =>
        {
            o.camera = Go<Camera>("Camera", o.transform);
            // The tag lets Camera.main find this camera, which Trial relies on.
            o.camera.tag = "MainCamera";
        });
        Make<Ambient>("Ambient");
        Make<Zone>("Zone", z => z.radius = z.WhiteCircle.radius = 10);
        var skin = Make<PlayerSkin>("Skin", s =>
        {
            s.gameObject.AddComponent<Animator>();
            // Creates one animator parameter per AnimParams name, in the enum's order.
            s.AnimatorParameters = System.Array.ConvertAll(System.Enum.GetNames(typeof(AnimParams)), n => new AnimatorControllerParameter { name = n });
            s.headTransform = Go<Transform>("head", s.transform);
            s.headTransform.localPosition = Vector3.up * 0.7f;
            s.canCrouch = true;
            s.transformCache = s.gameObject.AddComponent<TransformCache>();
            s.transformCacheOutline = Go<TransformCache>("outline", s.transform);
            // Linear(0, 1, 1, 1) is 1 at both ends, which makes both curves flat.
            s.animWalkFactorCurve = s.animCrouchFactorCurve = AnimationCurve.Linear(0, 1, 1, 1);
            s.teams = new[] { TeamEnum.team1, TeamEnum.team2 };
            s.gameObject.AddComponent<PhotonView>();
            s.gameObject.AddComponent<AnimatorSync>();
        });
        var game = Make<Game>("Game", g =>
        {
            g.res = new GameRes { skullIcon = "(skull)", headshotIcon = "(head)", BloodDecal = new GameObject("BloodDecal"), ExpDecal = new GameObject("ExpDecal"),
                multiKillSounds = new[] { new AudioClip(), new AudioClip(), new AudioClip() }, SprayPrefab = new GameObject("Spray").AddComponent<TextMesh>().gameObject };
            g.bounds = new Bounds { size = new Vector3(100, 100, 100) };
            g.gameObject.AddComponent<AudioSource>();
            // The skin built above fills slot 0 of the game's player skins.
            g.playerSkins[0] = skin;
            // A single player class with three weapon groups: knife on Alpha3, primary on Alpha1
            // and grenade on Alpha4.
            g.playerClasses = new[] { new PlayerClass { EnableRun = true, walkSpeed = 4, jump = 5, gravity = 1, q3Speed = 1, q3Decline = 0.9f, q3minVel = 0.01f, playerLife = 100, fallDamageFactor = 1,
                weightCurve = AnimationCurve.Linear(0, 1, 1, 1), weaponGroups = new[] {
                    new WeaponGroup { Group = WeaponGroupE.knife, keyCode = KeyCode.Alpha3 }, new WeaponGroup { Group = WeaponGroupE.primary, keyCode = KeyCode.Alpha1 },
                    new WeaponGroup { Group = WeaponGroupE.grenade, keyCode = KeyCode.Alpha4 } } } };
            // This shop prefab is reused below as the level editor's buy zone prefab.
            g.weaponShop = Item<WeaponShop>();
        });
        Make<Hud>("Hud", h =>
        {
            h.gameObject.AddComponent<PhotonView>();
            h.camera = h.gameObject.AddComponent<Camera>();
            h.damage = Go<Transform>("damage", h.transform);
            Go<Animation>("damageAnim", h.damage);
            h.KillText = Go<Text>("KillText"); h.chatOutput = Go<Text>("chatOutput"); h.chatInput = Go<Text>("chatInput");
            h.time = Go<Text>("time"); h.life = Go<Text>("life"); h.bullets = Go<Text>("bullets"); h.money = Go<Text>("money");
            h.armor = Go<Text>("armor"); h.centerText = Go<Text>("centerText"); h.bomb = Go<Image>("bomb");
        });
        Make<LevelEditor>("LevelEditor", le =>
        {
            // The two spawn prefabs differ only by team: team1 and team2.
            le.spawnCtPrefab = Item<Spawn>(s => s.team = TeamEnum.team1);
            le.spawnTPrefab = Item<Spawn>(s => s.team = TeamEnum.team2);
            le.ladderPrefab = Item<Ladder>();
            le.sunLightPrefab = Item<LightSun>();
            le.lightPrefab = Item<LightLamp>();
            le.buyZonePrefab = game.weaponShop;
            le.bombPlacePrefab = Item<BombPlace>();
            le.doorPrefab = Item<Door>();
            // Only glass and wall get a collider through Solid.
            le.glassPrefab = Item<Glass>(Solid);
            le.wallPrefab = Item<Wall>(Solid);
        });
        Make<MiniMap>("MiniMap", m =>
        {
            // The minimap camera sits under its own camTr child.
            m.cam = Go<Camera>("cam", Go<Transform>("camTr", m.transform));
            m.image = Go<Renderer>("image", m.transform);
        });
        // The prefab stays inactive; the clone gets a fresh view id before it is activated.
        playerPrefab = PlayerPrefab(game);
        var pl = Object.Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
        pl.viewId = PhotonNetwork.AllocateViewID();
        pl.gameObject.SetActive(true);
        // The player picks its team once in the room, after the level's items: the input that a team choice gives.
        pl.StartCoroutine2(Base.AddMethod(() => PhotonNetwork.room != null, () => pl.RPCSetClass(0, pl.team)));
    }
    /// <summary>
    /// Set by Game and read by Trial, so Trial needs the game scene to be built first.
    /// </summary>
    static Player playerPrefab;

    // What the start adds to the game scene that it opens by name, to try the jobs on: a bot of the other team
    // (it spawns itself), a glass and a wall, a prop for a thrown grenade to push, the effect picker with the grenade's
    // explosion, and the test behaviours.
    public static void Trial()
    {
        var bot = Object.Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
        // The bot is a clone of the same prefab, with bot input and the other team.
        bot.Input2.bot = true;
        bot.team = TeamEnum.team2;
        bot.viewId = PhotonNetwork.AllocateViewID();
        bot.gameObject.SetActive(true);
        // Places glass at (1, 1, 0) and a wall at (0, 1.5, 4), each sized 2 by 3 by 0.2 and then
        // loaded.
        foreach (var (item, at) in new[] { (bs._LevelEditor.glassPrefab, new Vector3(1, 1, 0)), (bs._LevelEditor.wallPrefab, new Vector3(0, 1.5f, 4)) })
        {
            var i = item.Create(at);
            i.boundsTr.localScale = new Vector3(2, 3, 0.2f);
            i.Load();
        }
        // A free physics prop at (-2, 0.5, 0) with a rigidbody and a box collider.
        var prop = Go<PhysicObject>("prop");
        prop.transform.position = new Vector3(-2, 0.5f, 0);
        prop.gameObject.AddComponent<Rigidbody>();
        prop.gameObject.AddComponent<BoxCollider>();
        Camera.main.gameObject.AddComponent<DrunkEffect>();
        // gunsDict[2] is the Grenade that PlayerPrefab registers with id 2; its bullet's explosion
        // is the only effect offered.
        Make<GUIEffectPicker>("GUIEffectPicker", e => e.FX = new[] { ((Grenade)bs._Player.gunsDict[2]).bullet.explosion });
        Go<WireCube>("WireCube");
        Go<Test2>("Test2");
        Go<Test4>("Test4");
        Make<TestInstance>("TestInstance", t => t.gameObject.AddComponent<PhotonView>());
    }

    static Player PlayerPrefab(Game game) => Make<Player>("Player", pl =>
    {
        var go = pl.gameObject;
        // The owner id is the local player's, so bsNetwork.owner resolves to it and IsMine holds.
        // Clones, the bot included, keep that id.
        go.AddComponent<PhotonView>().ownerId = PhotonNetwork.player.ID;
        go.AddComponent<CharacterController>();
        go.layer = 8;
        go.AddComponent<TransformCache>();
        pl.team = TeamEnum.team1;
        pl.playerAudioSource = go.AddComponent<AudioSource>();
        pl.weaponAudioSource = go.AddComponent<AudioSource>();
        pl.Input2 = go.AddComponent<Input2>();
        pl.Cam = Go<bs>("Cam", pl.transform);
        pl.CamRnd = Go<Transform>("CamRnd", pl.Cam.transform);
        pl.playerMarker = Go<bl_MiniMapItem>("marker", pl.transform);
        pl.playerClassPrefab = game.playerClasses[0];
        // Gun ids run 0 to 5: Knife, Weapon, Grenade, Armor, C4 and Money; the last three can't be
        // selected.
        Gun<Knife>(pl, 0, WeaponGroupE.knife, 1);
        var w = Gun<Weapon>(pl, 1, WeaponGroupE.primary, 1);
        w.weaponIcon = "(rifle)";
        w.scope = Go<Scope>("scope", w.transform);
        w.scope.scopeFov = 20;
        var g = Gun<Grenade>(pl, 2, WeaponGroupE.grenade, 2);
        // The grenade has range 15, damage 40 and time 5.
        g.range = 15; g.damage = 40; g.time = 5;
        // The bullet is an inactive prefab with a rigidbody; its explosion child is what Trial's
        // effect picker shows.
        g.bullet = Make<GrenadeBullet>("GrenadeBullet", b =>
        {
            b.gameObject.AddComponent<Rigidbody>();
            b.explosion = Go<Renderer>("explosion", b.transform).transform;
        }, false);
        // Armor's life is 50 and it starts with 1; C4 starts with 0 and Money with -1.
        Gun<Armor>(pl, 3, WeaponGroupE.secondary, 1, false).life = 50;
        pl.c4 = Gun<C4>(pl, 4, WeaponGroupE.bomb, 0, false);
        Gun<Money>(pl, 5, WeaponGroupE.secondary, -1, false);
    }, false);

    static T Gun<T>(Player pl, int id, WeaponGroupE group, int count, bool select = true) where T : GunBase
    {
        // Guns hang under CamRnd, so they move with the camera.
        var g = Go<T>(typeof(T).Name, pl.CamRnd);
        g.id = id; g.groupNumber = group; g.startCount = count; g.canSelect = select;
        g.Hands = Go<Hands>("hands", g.transform);
        g.Hands.gameObject.AddComponent<Animator>();
        // gunsDict is keyed by id, so a repeated id replaces the earlier gun.
        pl.gunsDict[id] = g;
        return g;
    }
}
