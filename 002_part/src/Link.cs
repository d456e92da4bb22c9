using System;
using System.Collections;
using WebApplication4;

public class Link
{
    public Link(DownloadRes data, Func<object> dispatch = null)
    {
        throw new NotImplementedException();
    }
    public IEnumerator download()
    {
        throw new NotImplementedException();
    }
    public Func<object> dispatch => throw new NotImplementedException();
}
