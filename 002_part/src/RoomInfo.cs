using System;

public partial class RoomInfo
{
    public RoomInfo(string roomName)
    {
        throw new NotImplementedException();
    }
    public void SetRoomName(string name)
    {
        throw new NotImplementedException();
    }
    public bool IsMine { get; set; }
    public bool privateRoom { get; set; }
    public float averrageKd => throw new NotImplementedException();
    public Map Map => throw new NotImplementedException();
    public RoomSettings sets => throw new NotImplementedException();
    public VarParse2 varParse => throw new NotImplementedException();
}
