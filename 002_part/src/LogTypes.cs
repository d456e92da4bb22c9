public enum LogTypes
{
    Err = 0,
}
