public class Money : GunBase
{
}
