public class Config
{
    public Device device;
    public string gameSite;
    public string[] appIds;
    public string[] blocksites;
    public string[] ownSites;
}
