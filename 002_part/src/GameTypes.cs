using System;

public class GameTypes
{
    public static bool NoTeams => throw new NotImplementedException();
    public static bool SurvivalType => throw new NotImplementedException();
    public static bool TDM => throw new NotImplementedException();
}
