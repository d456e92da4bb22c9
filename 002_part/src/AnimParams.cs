/// <summary>
/// Nine named values, speed through Interrupt, numbered zero to eight in order.
/// </summary>
public enum AnimParams
{
    speed = 0,
    running = 1,
    Horizontal = 2,
    Vertical = 3,
    rotLeft = 4,
    rotRight = 5,
    grounded = 6,
    jump = 7,
    Interrupt = 8,
}
