/*
 * Stores the current input as plain values that other code writes and reads: a mouse vector, an
 * arrow vector and one bool per InputKey. Nothing here polls devices; for example, GamePanel
 * writes Left and Right each frame and readers call GetKey.
 */
using UnityEngine;

public class InputMgr : ManagerBase<InputMgr>
{
    private Vector2 InputMouse = new Vector2();
    /// <summary>
    /// One slot per InputKey below MAX_NUMBER, all false at start and after ResetKey.
    /// </summary>
    private bool[] inputKey = new bool[(int)InputKey.MAX_NUMBER];
    private Vector2 InputArrow = new Vector2();

    public void ResetMouse()
    {
        InputMouse = Vector2.zero;
    }

    public Vector2 GetMouse()
    {
        return InputMouse;
    }

    public void SetMouse(Vector2 axis)
    {
        InputMouse = axis;
    }

    public void ResetKey()
    {
        for (int i = 0; i < inputKey.Length; i++)
        {
            inputKey[i] = false;
        }
    }


    public bool GetKey(InputKey key)
    {
        return inputKey[(int)key];
    }

    /// <param name="key"></param>
    /// <param name="isDown">押されたときはtrue, 離されたらfalse</param>
    public void SetKey(InputKey key, bool isDown)
    {
        inputKey[(int)key] = isDown;
    }

    public Vector2 GetArrow()
    {
        return InputArrow;
    }
    private void SetArrow(Vector2 ArrowValue)
    {
        InputArrow = ArrowValue;
    }

    /// <summary>
    /// Maps an angle in 0 to 360 onto -180 to 180; for example, 270 becomes -90 and 90 stays 90.
    /// </summary>
    private float ParseAngle(float angle)
    {
        if (angle >= 180f)
        {
            angle -= 360f;
            return angle;
        }
        else
        {
            return angle;
        }
    }
}
