// Asks for a file to open: here the path the start program or a test gives.
public class OpenFileDialog
{
    public static string path;

    public OpenFileDialog(string filter)
    {
    }
    public bool Open()
    {
        return System.IO.File.Exists(path);
    }
    public string file => path;
}
