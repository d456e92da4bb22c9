// Stand-in for Photon PUN (classic) and its server.

public partial class PhotonPlayer
{
    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        IsLocal = isLocal;
        ID = actorID;
        NickName = name;
    }
    public bool IsLocal { get; }
    public int ID { get; }
    public string NickName { get; set; }
}
