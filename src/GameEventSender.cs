/*
 * Holds one multicast delegate per GameState for entering that state and one for leaving it,
 * indexed by the enum value. Managers register in Awake through SetEvent and SetEndEvent, and
 * GameMgr fires them on each transition. End handlers are skipped when none are registered.
 */
using UnityEngine;

public class GameEventSender : SingletonMonoBehaviour<GameEventSender>
{
    public delegate void GameEvent();

    /// <summary>
    /// Sized by MAX_NUMBER, so every GameState below it has its own slot.
    /// </summary>
    GameEvent[] gameStateEvent = new GameEvent[(int)GameState.MAX_NUMBER];
    GameEvent[] gameStateEndEvent = new GameEvent[(int)GameState.MAX_NUMBER];

    public void OnGameStateInit(GameState state)
    {
        gameStateEvent[(int)state]();
    }

    public void OnGameStateEnd(GameState state)
    {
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
        gameStateEvent[(int)state] -= gameEvent;
    }
}
