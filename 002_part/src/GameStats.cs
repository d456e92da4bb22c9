/*
 * Per-game tallies of kills, deaths, zombie kills, money and map rating that can be merged and
 * drawn as one label.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class GameStats
{
    public Counter deaths = new Counter();
    public Counter kills = new Counter();
    public Counter zombieKills = new Counter();
    public GameType gameType;
    public int mapRated;
    public ObscuredInt money;
    /// <summary>
    /// Adds every counter and total from other into this one and leaves other unchanged.
    /// </summary>
    public void Add(GameStats other)
    {
        kills.count += other.kills.count;
        deaths.count += other.deaths.count;
        zombieKills.count += other.zombieKills.count;
        money += other.money;
        mapRated += other.mapRated;
    }
    public void DrawStats()
    {
        GuiClasses.LabelFormat("Kills {0} Deaths {1} Zombie kills {2} Money {3}$", kills.count, deaths.count, zombieKills.count, (int)money);
    }
}
