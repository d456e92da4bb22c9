using System;

public class OpenFileDialog
{
    public OpenFileDialog(string filter)
    {
        throw new NotImplementedException();
    }
    public bool Open()
    {
        throw new NotImplementedException();
    }
    public string file => throw new NotImplementedException();
}
