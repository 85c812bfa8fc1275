/*
 * Limits the rate of fire: Execute must advance the stopwatch every frame, and IsEnableToShot
 * passes only when key is down and waitTime has elapsed, and then resets the timer.
 */
using UnityEngine;

/// <summary>
/// 弾を発射するだけの機能
/// </summary>
class BulletController
{
    public IBulletFactory bulletFactory;
    public BUTTON key;
    public float waitTime;

    StopWatch stopWatch = StopWatch.Create();
    
    public void Execute()
    {
        stopWatch.Update();
    }

    public bool IsEnableToShot(ref InputEvnet e)
    {

        bool result = waitTime <= stopWatch.ElapsedTime && e.IsDown(key);
        if (result)
        {
            stopWatch.Reset();
        }


        return result;

    }
}
