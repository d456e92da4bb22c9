/// <summary>
/// A flag set of log kinds, whose bits Base.IsLogging tests; Err is bit one.
/// </summary>
[System.Flags]
public enum LogTypes
{
    Err = 1,
}
