using System;
using System.Collections.Generic;
using System.IO;

public class Zip
{
    public Zip(byte[] bytes)
    {
        throw new NotImplementedException();
    }
    public MemoryStream Extract(string fileName)
    {
        throw new NotImplementedException();
    }
    public List<string> FileNames => throw new NotImplementedException();
}
