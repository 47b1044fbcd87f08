/*
 * Shows the score and turns on-screen button presses into InputMgr key states. The press and
 * release handlers set local flags, and Update copies the Left and Right flags to InputMgr every
 * frame while the panel is active. OnClose clears both flags and pushes them at once, because
 * Update stops running after the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : GUIPanel
{
    [SerializeField]
    Text scoreText;

    bool isLeft;
    bool isRight;

    public override void OnOpen()
    {
        base.OnOpen();
        isLeft = false;
        isRight = false;
        SetScore(0);
    }

    public override void OnClose()
    {
        base.OnClose();
        isLeft = false;
        isRight = false;
        var input = InputMgr.Instance;
        input.SetKey(InputKey.Left, isLeft);
        input.SetKey(InputKey.Right, isRight);
    }

    public void SetScore(int num)
    {
        scoreText.text = num.ToString();
    }

    //左
    public void OnPressLeft()
    {
        isLeft = true;
    }

    public void OnReleaseLeft()
    {
        isLeft = false;
    }

    //右
    public void OnPressRight()
    {
        isRight = true;
    }

    public void OnReleaseRight()
    {
        isRight = false;

    }

    void Update()
    {
        var input = InputMgr.Instance;
        input.SetKey(InputKey.Left, isLeft);
        input.SetKey(InputKey.Right, isRight);
    }
}
