using UnityEngine;

public class GameEventSender : SingletonMonoBehaviour<GameEventSender>
{
    public delegate void GameEvent();

    /// <summary>
    /// The array size of 4 must cover every GameState value below MAX_NUMBER.
    /// </summary>
    GameEvent[] gameStateEvent = new GameEvent[4];
    GameEvent[] gameStateEndEvent = new GameEvent[4];

    public void OnGameStateInit(GameState state)
    {
        // No null check: a state with no registered init handler throws here.
        gameStateEvent[(int)state]();
    }

    public void OnGameStateEnd(GameState state)
    {
        // End handlers are optional, so a null check comes first.
        if (gameStateEndEvent[(int)state]!=null)
        {
            gameStateEndEvent[(int)state]();
        }
    }

    public void SetEvent(GameState state, GameEvent gameEvent)
    {
        gameStateEvent[(int)state] += gameEvent;
    }

    public void SetEndEvent(GameState state, GameEvent gameEvent)
    {
        gameStateEndEvent[(int)state] += gameEvent;
    }

    public void RemoveEvent(GameState state, GameEvent gameEvent)
    {
        // Only init handlers can be removed; end handlers stay registered.
        gameStateEvent[(int)state] -= gameEvent;
    }
}
