/// <summary>
/// Camera kinds: FPS as zero and Vehicle as one.
/// </summary>
public enum CamType
{
    FPS = 0,
    Vehicle = 1,
}
