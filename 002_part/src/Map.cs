using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebApplication4;

public class Map
{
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
        throw new NotImplementedException();
    }
    public void FinishLoad()
    {
        throw new NotImplementedException();
    }
}
