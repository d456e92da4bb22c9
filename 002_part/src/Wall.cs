/// <summary>
/// A placeable item with one flag, noColliders, and no behaviour here.
/// </summary>
public class Wall : ItemBase
{
    public bool noColliders;
}
