/// <summary>
/// The teams a player or spawn can belong to, with explicit numeric values.
/// </summary>
public enum TeamEnum
{
    Spectator = 0,
    team1 = 1,
    team2 = 2,
    Erik = 3,
}
