using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebApplication4;

public class Map
{
    public static string gameScene = "Game";
    public bool needToLoadEntity;
    public float preLoadProgress;
    public float rate;
    public GameType gameType;
    public int id;
    public List<Bundle> assetBunddles;
    public List<MapStat> stats;
    public MapType type;
    public Renderer[] renderer;
    public string currentMapLink;
    public string iconUrl;
    public string mapName;
    public string userName;

    public IEnumerator LoadingScreen()
    {
        bs.LoadScene(gameScene);
        yield return null;
    }

    public void FinishLoad()
    {
        if (bs.room.IsMine) bs._Loader.HostGameRoom();
        else PhotonNetwork.JoinOrCreateRoom(bs.room.Name, new RoomOptions(), TypedLobby.Default);
    }
}
