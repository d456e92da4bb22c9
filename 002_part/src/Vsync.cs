public enum Vsync
{
    unlimited = 0,
}
