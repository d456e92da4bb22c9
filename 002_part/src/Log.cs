/*
 * One log entry: its condition text, stack trace, Unity log type and a count.
 */
using UnityEngine;

public class Log
{
    public int count;
    public LogType logType;
    public string condition;
    public string stacktrace;
}
