public class FieldCache
{
}
