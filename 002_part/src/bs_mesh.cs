public class bs_mesh
{
}
