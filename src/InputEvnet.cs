/*
 * Holds one frame's button states as flags, and IsDown maps a BUTTON value to its flag.
 */
using UnityEngine;

// 入力イベント
struct InputEvnet
{
    public bool isOld;
    public bool RIGHT;
    public bool LEFT;

    public bool A;

    public bool TURN_RIGHT;
    public bool TURN_LEFT;

    //ボタンを引数にしたInputEventの値を返す
    public bool IsDown(BUTTON button)
    {
        switch (button)
        {
            case BUTTON.RIGHT:
                return RIGHT;
            case BUTTON.LEFT:
                return LEFT;
            case BUTTON.A:
                return A;
            case BUTTON.TURN_RIGHT:
                return TURN_RIGHT;
            case BUTTON.TURN_LEFT:
                return TURN_LEFT;
        }
        // Any BUTTON without a case here reads as not pressed.
        return false;
    }
}
