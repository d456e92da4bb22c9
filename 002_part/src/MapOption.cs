/*
 * A flags enum whose only named bit is NoDetail, with value one.
 */
using System;

[Flags]
public enum MapOption
{
    NoDetail = 1,
}
