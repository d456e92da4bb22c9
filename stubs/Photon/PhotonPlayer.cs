// Stand-in for Photon PUN (classic) and its server.

public partial class PhotonPlayer
{
}
