public enum GameType
{
    Custom = 0,
}
