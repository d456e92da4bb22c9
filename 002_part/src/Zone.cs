public class Zone : bs
{
    public Circle WhiteCircle;
    public float radius;
}
