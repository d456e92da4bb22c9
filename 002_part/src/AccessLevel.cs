/// <summary>
/// Two access levels, with Dev as zero and Public as one.
/// </summary>
public enum AccessLevel
{
    Dev = 0,
    Public = 1,
}
