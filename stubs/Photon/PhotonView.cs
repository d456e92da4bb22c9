// Stand-in for Photon PUN (classic) and its server.

public partial class PhotonView
{
    public int ownerId;
    public int viewID { get; set; }
}
