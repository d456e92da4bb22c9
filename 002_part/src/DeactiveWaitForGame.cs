public class DeactiveWaitForGame
{
}
