/// <summary>
/// A GunBase whose count Awake sets to -1 and Reset leaves untouched.
/// </summary>
public class Money : GunBase
{
    void Awake()
    {
        count = -1;
    }
    public override void Reset()
    {
    }
}
