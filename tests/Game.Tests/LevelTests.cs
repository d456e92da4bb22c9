/*
 * Runs the committed room map through the BSP loading path on the simulated engine and checks what
 * it builds. LoadRoom resets the engine and registers GameScene as the game-scene builder. It then
 * sets the host room and map options, starts Loader's non-public LoadBsp coroutine by reflection
 * and pumps five frames. GameScene and Prefab supply the Game and LevelEditor with inactive prefab
 * items. The facts read the results from shared bs state: item ids, doors, walls and the map
 * description. Further facts check BSPModel's raw lumps and entities, the lookup order of
 * Resources2, and BspTest building faces from a wad on the local site.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using bsp;
using UnityEngine;
using WebApplication4;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The engine collection runs these tests one at a time, since each one resets and then reads the
/// same static engine, bs and PhotonNetwork state.
/// </summary>
[Collection("engine")]
public class LevelTests
{
    /// <summary>
    /// Five directories above the test output folder; the trailing slash matters because map paths
    /// are added by plain string concatenation.
    /// </summary>
    static readonly string site = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../site/"));
    /// <summary>
    /// A property, so each access reads the file again and returns a new array.
    /// </summary>
    static byte[] Room => File.ReadAllBytes(site + "maps/room.bsp");

    /// <summary>
    /// GetProperty with default binding finds public properties only; a null o targets a static
    /// property, as with Base.mainSite.
    /// </summary>
    static void Set(object o, Type t, string name, object v) => t.GetProperty(name).SetValue(o, v);

    static T Prefab<T>() where T : ItemBase
    {
        var go = new GameObject(typeof(T).Name);
        // Deactivated before AddComponent, so in Unity's model the item's Awake waits until an
        // active copy exists, as with a prefab.
        go.SetActive(false);
        var item = go.AddComponent<T>();
        // A child transform, so the bounds move with the item and are cloned along with it.
        item.boundsTr = new GameObject("bounds").transform;
        item.boundsTr.SetParent(go.transform);
        item.light = go.AddComponent<Light>();
        go.AddComponent<PhotonView>();
        return item;
    }

    // The game scene as the start program builds it: Game and the LevelEditor with its prefabs.
    static void GameScene()
    {
        new GameObject("Ambient").AddComponent<Ambient>();
        var g = new GameObject("Game").AddComponent<Game>();
        g.weaponShop = Prefab<WeaponShop>();
        // Empty lists rather than null, because LoadRoom's return value and the assertions read
        // objectItems, spawns and glasses directly.
        g.objectItems = new(); g.spawns = new(); g.glasses = new();
        var le = new GameObject("LevelEditor").AddComponent<LevelEditor>();
        // spawnCtPrefab and spawnTPrefab share one Spawn prefab.
        le.spawnCtPrefab = le.spawnTPrefab = Prefab<Spawn>();
        le.ladderPrefab = Prefab<Ladder>();
        le.sunLightPrefab = Prefab<LightSun>();
        le.lightPrefab = Prefab<LightLamp>();
        le.buyZonePrefab = Prefab<WeaponShop>();
        le.bombPlacePrefab = Prefab<BombPlace>();
        le.doorPrefab = Prefab<Door>();
        le.glassPrefab = Prefab<Glass>();
        le.wallPrefab = Prefab<Wall>();
    }

    // Loader.LoadBsp on the committed map: the game scene is loaded, faces built, entities parsed.
    static ItemBase[] LoadRoom(MapOption options = 0)
    {
        // Reset first, so objects and log lines left by an earlier test don't count towards this
        // test's items and log checks.
        Engine.Reset();
        // When the loader loads Map.gameScene, the engine calls GameScene to fill it.
        Engine.scenes[Map.gameScene] = GameScene;
        bs.hostRoom = new RoomInfo("room") { IsMine = true };
        bs.roomSettings.map = new MapStat();
        bs.roomSettings.mapOptions = options;
        // With any option set, GameScene also runs right away, so a Game and LevelEditor exist
        // before the coroutine's first step.
        if (options != 0) GameScene();
        var loader = new GameObject("Loader").AddComponent<Loader>();
        // Keeps the loader across the game-scene load, so the object that runs the coroutine
        // survives it.
        Object.DontDestroyOnLoad(loader.gameObject);
        // LoadBsp is a private instance method, so it is found with NonPublic | Instance; its
        // IEnumerator result goes to StartCoroutine.
        var loadBsp = typeof(Loader).GetMethod("LoadBsp", BindingFlags.NonPublic | BindingFlags.Instance);
        loader.StartCoroutine((IEnumerator)loadBsp.Invoke(loader, new object[] { new MemoryStream(Room) }));
        // The coroutine gets five frames to finish before the assertions read the level.
        for (var i = 0; i < 5; i++) Engine.RunFrame();
        // ToArray copies the list, so later changes to objectItems leave the checked array alone.
        return bs._Game.objectItems.ToArray();
    }

    [Fact]
    public void LoadBspCreatesItemsFromEntities()
    {
        var items = LoadRoom();
        Assert.Equal(14, bs._LevelEditor.level.Length);
        Assert.Equal(14, bs.room.Map.renderer.Length);
        Assert.Equal(15, items.Length);
        Assert.Equal(2, bs._Game.spawns.Count);
        Assert.Single(bs._Game.glasses);
        Assert.Single(bs._Game.BombPlace);
        // Range(600, 15) is 600 to 614, so items take consecutive view ids in load order from 600,
        // and the last one, 614, must also be listed as manually allocated.
        Assert.Equal(Enumerable.Range(600, 15), items.Select(a => a.viewId));
        Assert.Contains(614, PhotonNetwork.manuallyAllocatedViewIds);
        var doors = items.OfType<Door>().ToArray();
        // level[6] is the face the door brush model starts at; the reader test below shows model 1
        // with first face 6 and one face.
        Assert.Equal(bs._LevelEditor.level[6], Assert.Single(doors[0].sceneMeshes).Value);
        Assert.Equal("door1", doors[0].targetName);
        // The door bounds width is 1.92 = 64 × 0.03; taking off 4 × 0.0254 = 0.1016 gives 1.8184,
        // compared to three places.
        Assert.Equal(64 * 0.03f - 4 * 0.0254f, doors[0].move.x, 3);
        Assert.Equal(new Vector3(0, 90, 0), doors[1].rotate);
        Assert.Equal("door1", doors[1].target);
        var walls = items.OfType<Wall>().ToDictionary(a => a.name);
        Assert.True(walls["func_illusionary"].noColliders);
        Assert.False(walls["func_wall"].noColliders);
        Assert.True(walls["worldspawn"].isStatic);
        Assert.Equal(-1, bs._Game.weaponShop.timeToBuy);
        Assert.Equal(50, items.OfType<Glass>().Single().lifeDef);
        Assert.Contains("Welcome to the test room\n", bs.mapStats.description);
        // Prefab adds no BoxCollider, so the ladder's collider on its bounds comes from the load.
        Assert.NotNull(items.OfType<Ladder>().Single().boundsTr.GetComponent<BoxCollider>());
    }

    // NoDetail: networked objects and the camera go, the scene is reloaded, the ambient's info built; no faces or items.
    [Fact]
    public void LoadBspNoDetail()
    {
        var pv = new GameObject("pl").AddComponent<PhotonView>();
        var cam = new GameObject("cam").AddComponent<Camera>();
        cam.tag = "MainCamera";
        // Both survive scene loads, so their removal must come from the NoDetail path itself and
        // not from the scene change.
        Object.DontDestroyOnLoad(pv.gameObject);
        Object.DontDestroyOnLoad(cam.gameObject);
        Assert.Empty(LoadRoom(MapOption.NoDetail));
        // Unity's bool conversion of an Object is false once it is destroyed, so this passes only
        // when both are gone.
        Assert.False(pv || cam);
        Assert.Null(bs._LevelEditor.level);
        Assert.Contains("Log: map config: Ambient (0.00, 0.00, 0.00)", Engine.log);
        Assert.DoesNotContain(Engine.log, a => a.Contains("LoadBsp"));
    }

    // Resources2 finds a prefab in the resource bundles before the Game's own children, then in Resources.
    [Fact]
    public void Resources2FindsBundlesFirst()
    {
        Engine.Reset();
        GameScene();
        // Before any resource bundles exist, a Light named p under the Game is what Load returns.
        var inGame = new GameObject("p").AddComponent<Light>();
        inGame.transform.SetParent(bs._Game.transform);
        Assert.Equal(inGame, Resources2.Load<Light>("p"));
        var root = new GameObject("root").transform;
        var inBundle = new GameObject("p");
        // The bundle copy starts inactive; the checks expect Load2 to return it activated.
        inBundle.SetActive(false);
        inBundle.transform.SetParent(root);
        bs._Game.resourceBundles = new[] { new GameObject().AddComponent<ResourceBundle>() };
        bs._Game.resourceBundles[0].roots = new[] { root };
        Assert.Equal(inBundle, Resources2.Load2("p"));
        Assert.True(inBundle.activeInHierarchy);
        // A missing name gives null and an error log line rather than an exception.
        Assert.Null(Resources2.Load2("q"));
        Assert.Contains("Error: q not found", Engine.log);
    }

    [Fact]
    public void BspReaderReadsLumpsAndEntities()
    {
        Engine.Reset();
        // No scene is involved: BSPModel parses the bytes directly into lumps, and the entity lump
        // is read through its parser.
        var model = new BSPModel(Room);
        Assert.Equal(14, model.faces.Length);
        Assert.All(model.faces, a => Assert.Equal(4, a.Length));
        Assert.Equal("TTN01_WALL", model.faceTextures[13]);
        // Index 0 of the models lump is the world model, as in the BSP format, so index 1 is the
        // first brush model: the door.
        var door = model.map.modelsLump[1];
        Assert.Equal((6, 1), (door.indexOfFirstFace, door.numberOfFaces));
        // Unity's Vector3 == compares with a small tolerance, so values from float scaling pass;
        // the sizes are 64, 96 and 8 times 0.03.
        Assert.True(door.bounds.center == new Vector3(0.96f, 1.44f, 0));
        Assert.True(door.bounds.size == new Vector3(1.92f, 2.88f, 0.24f));
        var parser = model.map.entityLump;
        // Each ReadEntity advances the parser, so the order of calls decides which entity each
        // check sees; the first one carries the wad key.
        Assert.Equal("\\half-life\\valve\\ttn01.wad", parser.ReadEntity()["wad"]);
        var start = parser.ReadEntity();
        Assert.Equal(new Vector3(-64, 36, 0), start.PropertyVector3("origin"));
        // The indexer gives null for a key the entity doesn't have.
        Assert.Null(start["model"]);
        parser.ReadEntity();
        parser.ReadEntity();
        // PropertyInteger returns the given default, 7, when the key is absent.
        Assert.Equal(7, parser.ReadEntity().PropertyInteger("missing", 7));
        Assert.Equal(1, parser.ReadEntity().PropertyInteger("model"));
        // Twenty more reads yield 9 entities, so once the lump is used up ReadEntity returns null
        // rather than throwing.
        Assert.Equal(9, Enumerable.Range(0, 20).Count(_ => parser.ReadEntity() != null));
        // A buffer of 124 zero bytes is refused with InvalidDataException rather than read as a
        // map.
        Assert.Throws<InvalidDataException>(() => new BSPModel(new byte[124]));
    }

    [Fact]
    public void BspTestBuildsAssetMapWithSiteWad()
    {
        Engine.Reset();
        // new Uri(site).AbsoluteUri turns the folder into a file URL, so the wad is fetched from
        // disk.
        Set(null, typeof(Base), "mainSite", new Uri(site).AbsoluteUri);
        var go = new GameObject("BspTest");
        // Inactive while bAsset and the mesh child are set, so BspTest's start-up sees both when
        // the object is activated.
        go.SetActive(false);
        var test = go.AddComponent<BspTest>();
        test.bAsset = new TextAsset();
        Set(test.bAsset, typeof(TextAsset), "bytes", Room);
        new GameObject("mesh").AddComponent<bs_mesh>().transform.SetParent(go.transform);
        go.SetActive(true);
        for (var i = 0; i < 5; i++) Engine.RunFrame();
        var faces = go.GetComponentsInChildren<Renderer>();
        Assert.Equal(14, faces.Length);
        Assert.Equal("TTN01_WALL", faces[0].sharedMaterial.name);
        Assert.DoesNotContain(Engine.log, a => a.Contains("not found in wad"));
        Engine.KeyDown(KeyCode.Space);
        Engine.RunFrame();
        Assert.Empty(LightmapSettings.lightmaps);
        Assert.Equal(new[] { "ttn01" }, MapConfig.LoadWads("yard"));

        // The second BspTest points at a missing folder; the expected result is a logged exception
        // and still 14 renderers, so the failed load adds no faces.
        Set(null, typeof(Base), "mainSite", "file:///nonexistent/");
        new GameObject("BspTest2").AddComponent<BspTest>();
        for (var i = 0; i < 3; i++) Engine.RunFrame();
        Assert.Contains(Engine.log, a => a.StartsWith("Exception: "));
        Assert.Equal(14, Object.FindObjectsOfType(typeof(Renderer)).Length);
    }
}
