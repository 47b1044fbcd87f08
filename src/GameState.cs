/// <summary>
/// Game phases; MAX_NUMBER equals four, the count of members before it.
/// </summary>
public enum GameState
{
    None = 0,
    Title,
    InGame,
    Result,
    MAX_NUMBER,
}
