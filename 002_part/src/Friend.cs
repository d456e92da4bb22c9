/// <summary>
/// Holds a friend's id, name and FriendInfo record.
/// </summary>
public class Friend
{
    public FriendInfo frinendInfo;
    public int id;
    public string name;
}
