/// <summary>
/// Game modes: Custom, DeathMatch, TeamDeathMatch and Survival, numbered zero to three.
/// </summary>
public enum GameType
{
    Custom = 0,
    DeathMatch = 1,
    TeamDeathMatch = 2,
    Survival = 3,
}
