/// <summary>
/// Holds a minimum version and two addresses, each read back prefixed by Base.mainSite.
/// </summary>
public class Device
{
    public int minVer;
    string m_fileSite, m_updateFile;
    public string fileSite { get => Base.mainSite + m_fileSite; set => m_fileSite = value; }
    public string updateFile { get => Base.mainSite + m_updateFile; set => m_updateFile = value; }
}
