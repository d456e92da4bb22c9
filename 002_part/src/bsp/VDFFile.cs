namespace bsp
{
    public class VDFFile
    {
    }
}
