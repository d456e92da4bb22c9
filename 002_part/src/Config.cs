public class Config
{
    public Device device;
    public string[] appIds;
    public string[] blocksites;
    public string[] ownSites;
    string m_gameSite;
    // Site addresses in the config are relative to Base.mainSite, the site folder on this machine.
    public string gameSite { get => Base.mainSite + m_gameSite; set => m_gameSite = value; }
}
