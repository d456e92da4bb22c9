// Marks a field for VarParse2: save keeps it in PlayerPrefs, dontDraw hides it.
public class FieldAtr : System.Attribute
{
    public bool dontDraw;
    public bool readOnly;
    public bool recursive;
    public bool save;
}
