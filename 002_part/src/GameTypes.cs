/// <summary>
/// Reads the room's game type: DeathMatch and Survival count as NoTeams, and TeamDeathMatch as TDM.
/// </summary>
public class GameTypes
{
    static GameType type => bs.roomSettings.gameType;
    public static bool NoTeams => type == GameType.DeathMatch || type == GameType.Survival;
    public static bool SurvivalType => type == GameType.Survival;
    public static bool TDM => type == GameType.TeamDeathMatch;
}
