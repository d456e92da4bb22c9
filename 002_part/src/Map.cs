using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WebApplication4;

public class Map
{
    public static string gameScene = "Game";
    public bool needToLoadEntity;
    public float preLoadProgress;
    internal RoomInfo room;
    MapStat map => room.sets.map;
    public float rate => map.rate;
    public GameType gameType => map.gameType;
    public int id => map.id;
    public List<Bundle> assetBunddles => map.assetBunddles;
    // The map first, then the maps added as mods.
    public List<MapStat> stats => room.sets.mapMods.Prepend(map).ToList();
    public MapType type => map.type;
    public Renderer[] renderer;
    public string currentMapLink;
    public string iconUrl => map.iconUrl;
    public string mapName => map.mapName;
    public string userName => map.userName;

    // The menu's windows close and the cursor locks for play as the game scene loads, once for a level: its mods
    // load into the same scene.
    public IEnumerator LoadingScreen()
    {
        GuiClasses.CloseWindow();
        Base.lockCursor = true;
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != gameScene) bs.LoadScene(gameScene);
        yield return null;
    }

    public void FinishLoad()
    {
        if (bs.room.IsMine) bs._Loader.HostGameRoom();
        else PhotonNetwork.JoinOrCreateRoom(bs.room.Name, new RoomOptions(), TypedLobby.Default);
    }
}
