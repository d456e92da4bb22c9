// A FieldAtr for this field and every field after it, up to the next start or end mark.
public class FieldAtrStart : FieldAtr
{
}
