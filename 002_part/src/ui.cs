/// <summary>
/// An empty subclass of GuiClasses that adds nothing to it.
/// </summary>
public class ui : GuiClasses
{
}
