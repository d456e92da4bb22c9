using System;
using System.Collections;
using WebApplication4;

public class Link
{
    public Link(DownloadRes data, Func<object> dispatch = null)
    {
        this.dispatch = dispatch;
    }

    // Runs the download the link dispatches: a coroutine, a scene load or another link; an uploaded file has none.
    public IEnumerator download()
    {
        var o = dispatch?.Invoke();
        if (o is Link link) o = link.download();
        if (o != null) yield return o;
    }

    public Func<object> dispatch { get; }
}
