/// <summary>
/// InputEvnet.IsDownで調べるボタン
/// </summary>
enum BUTTON
{
    RIGHT,
    LEFT,
    A,
    TURN_RIGHT,
    TURN_LEFT,
}
