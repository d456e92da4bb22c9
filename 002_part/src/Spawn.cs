/// <summary>
/// An item with a team; each read of spawn builds a new PosRot from its position and team.
/// </summary>
public class Spawn : ItemBase
{
    public float spawnTime;
    public PosRot spawn => new PosRot { pos = pos, team = team };
    public TeamEnum team;
}
