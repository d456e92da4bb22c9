/*
 * Drives Loader.LoadLevel end to end against a temporary copy of the site: map, mod map, wad and
 * sound files are copied in, and Base.mainSite and the controller proxy point at that copy.
 * LevelTests.GameScene is borrowed through reflection as the game scene. A first call hosts the
 * room with the map and a yard mod, a second with a null uid sets LastError, and a third with a
 * missing file raises an error window whose OK leads back to scene "1".
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using WebApplication4;
using Xunit;

[Collection("engine")]
public class LoadLevelTests
{
    // Loader.LoadLevel(true) as the menu's Start: the map uploaded and loaded into items with its mod's, the room hosted; an error pops up and leads back to scene "1".
    [Fact]
    public void LoadLevelHostsMapOrPopsUpError()
    {
        Engine.Reset();
        Base.lockCursor = false;
        // A new temp folder per run, so old uploads can't break the single-file check on
        // uploads/bsp.
        var site = Directory.CreateTempSubdirectory().FullName + "/";
        foreach (var f in new[] { "maps/room.bsp", "maps/DeathMatch/yard.bsp", "wad/ttn01.wad", "android/sounds.zip" })
        {
            Directory.CreateDirectory(Path.GetDirectoryName(site + f));
            File.Copy(Path.Combine(AppContext.BaseDirectory, "../../../../../site/", f), site + f);
        }
        typeof(Base).GetProperty("mainSite").SetValue(null, new Uri(site).AbsoluteUri);
        bs.Proxy<IController>.server = new Controller(site);
        // GameScene is private and static in LevelTests, so it is invoked by reflection with no
        // target and no arguments.
        Engine.scenes[Map.gameScene] = () => typeof(LevelTests).GetMethod("GameScene", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        new GameObject().AddComponent<Window>();
        PhotonNetwork.offlineMode = true;
        var go = new GameObject();
        // Inactive while settingsPrefab is set, so the Loader's start-up finds it on activation.
        go.SetActive(false);
        var loader = go.AddComponent<Loader>();
        loader.settingsPrefab = new GameObject().AddComponent<Settings>();
        go.SetActive(true);
        loader.InitRoom();
        GuiClasses.ShowWindow(() => { });
        bs.roomSettings.map = new MapStat { mapName = "room", uid = "maps/room.bsp", sceneUrl = site + "maps/room.bsp" };
        bs.roomSettings.mapMods.Add(new MapStat { mapName = "yard", uid = "y", sceneUrl = site + "maps/DeathMatch/yard.bsp" });
        // Deleted first, so the later File.Exists proves this run wrote room.bsp.mp3 to the
        // working directory.
        File.Delete("room.bsp.mp3");
        bs.settings.isServer = bs.settings.serverDownloadBsp = true;
        loader.LoadLevel(true);
        for (var i = 0; i < 20; i++) Engine.RunFrame();
        Assert.Equal(22, bs._Game.objectItems.Count);
        Assert.True(File.Exists("room.bsp.mp3"));
        bs.settings.isServer = false;
        Assert.Single(Directory.GetFiles(site + "uploads/bsp"));
        Assert.Equal(bs.roomSettings.maxPlayers, PhotonNetwork.room.MaxPlayers);
        Assert.True(!GuiClasses.win.active && Base.lockCursor);
        bs.roomSettings.map.uid = null;
        loader.LoadLevel(true);
        // The check runs before any frame, so the null uid is reported during the LoadLevel call
        // itself.
        Assert.Equal("bspId is null in " + site + "maps/room.bsp", loader.LastError);
        for (var i = 0; i < 5; i++) Engine.RunFrame();

        bs.roomSettings.map.sceneUrl = site + "maps/none.bsp";
        loader.LoadLevel(true);
        Engine.RunFrame();
        Engine.Click("OK");
        Engine.RunFrame();
        Assert.Equal("1", SceneManager.GetActiveScene().name);
    }
}
