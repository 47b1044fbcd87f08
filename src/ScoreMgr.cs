/*
 * Keeps the running score, which is reset on entering play; SetScore adds to it and updates the
 * GamePanel text.
 */
using UnityEngine;

public class ScoreMgr : ManagerBase<ScoreMgr>
{
    float gameStartPosZ;
    public int Score { get; private set; }

    protected override void InitInGame()
    {
        base.InitInGame();
        Score = 0;
    }

    /// <summary>
    /// The argument is added to the score, not assigned to it.
    /// </summary>
    public void SetScore(int addScore)
    {
        Score += addScore;
        GUIManagerEx.Instance.GetPanel<GamePanel>().SetScore(Score);
    }
}
