using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class GameStats
{
    public Counter deaths = new Counter();
    public Counter kills = new Counter();
    public Counter zombieKills = new Counter();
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
