/// <summary>
/// Left and right input keys; MAX_NUMBER, two, counts the keys.
/// </summary>
public enum InputKey
{
    Left=0,
    Right=1,
    MAX_NUMBER = 2
}
