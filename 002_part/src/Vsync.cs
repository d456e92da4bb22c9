// Values are QualitySettings.vSyncCount.
public enum Vsync
{
    unlimited = 0,
    vsync = 1,
}
