/*
 * Exposes the scene's player and resets it for each state. Awake remembers its starting position,
 * Title moves it back there before calling the player's own InitTitle, and InGame forwards to
 * InitInGame.
 */
using UnityEngine;

public class PlayerMgr : ManagerBase<PlayerMgr>
{
    [SerializeField]
    Player _player;
    public Player player
    {
        get { return _player; }
    }

    Vector3 orgPos;

    protected override void Awake()
    {
        base.Awake();
        orgPos = player.transform.position;
    }

    protected override void InitTitle()
    {
        base.InitTitle();
        player.transform.position = orgPos;
        player.InitTitle();
    }

    protected override void InitInGame()
    {
        base.InitInGame();
        player.InitInGame();
    }
}
