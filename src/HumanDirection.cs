/// <summary>
/// Three facing directions; MAX_NUMBER, valued three, equals the count before it.
/// </summary>
public enum HumanDirection
{
    Up = 0,
    Left,
    Right,
    MAX_NUMBER,
}
