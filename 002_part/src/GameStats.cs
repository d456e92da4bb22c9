using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class GameStats
{
    public GameStats()
    {
        throw new NotImplementedException();
    }
    public Counter deaths;
    public Counter kills;
    public Counter zombieKills;
    public GameType gameType;
    public int mapRated;
    public ObscuredInt money;
    public void Add(GameStats other)
    {
        throw new NotImplementedException();
    }
    public void DrawStats()
    {
        throw new NotImplementedException();
    }
}
