/*
 * Base for singleton managers: Awake registers the six virtual hooks with GameEventSender, so
 * subclasses override InitTitle, EndInGame and the rest to react to state changes.
 */
using UnityEngine;

public class ManagerBase<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
    protected override void Awake()
    {
        base.Awake();
        // GameEventSender.Instance is found by scene search on first use, so the sender must be in
        // the scene when any manager awakes.
        GameEventSender.Instance.SetEvent(GameState.Title, InitTitle);
        GameEventSender.Instance.SetEvent(GameState.InGame, InitInGame);
        GameEventSender.Instance.SetEvent(GameState.Result, InitResult);

        GameEventSender.Instance.SetEndEvent(GameState.Title, EndTitle);
        GameEventSender.Instance.SetEndEvent(GameState.InGame, EndInGame);
        GameEventSender.Instance.SetEndEvent(GameState.Result, EndResult);
    }

    /// <summary>
    /// Declared virtual so subclasses override them and call base rather than hiding them.
    /// </summary>
    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void InitTitle()
    {
    }

    protected virtual void InitInGame()
    {
    }

    protected virtual void InitResult()
    {
    }

    protected virtual void EndTitle()
    {
    }

    protected virtual void EndInGame()
    {
    }

    protected virtual void EndResult()
    {
    }
}
