using System;
using UnityEngine;

public class Log
{
    public Log()
    {
        throw new NotImplementedException();
    }
    public int count;
    public LogType logType;
    public string condition;
    public string stacktrace;
}
