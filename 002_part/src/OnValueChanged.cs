public interface OnValueChanged
{
}
