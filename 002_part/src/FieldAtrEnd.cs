// Ends the fields of the last FieldAtrStart, from this field on.
public class FieldAtrEnd : System.Attribute
{
}
