public class Spawn : ItemBase
{
    public float spawnTime;
    public PosRot spawn;
    public TeamEnum team;
}
