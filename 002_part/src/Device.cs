public class Device
{
    public int minVer;
    public string fileSite;
    public string updateFile;
}
