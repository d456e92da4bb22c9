/// <summary>
/// A callback that receives a key and its FieldCache when a value changes.
/// </summary>
public interface OnValueChanged
{
    void ValueChanged(string key, FieldCache fc);
}
