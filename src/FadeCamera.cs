using UnityEngine;
using System.Collections;

/// <summary>
/// 画面のフェードイン・フェードアウト
/// Kept across level loads, so a fade begun in one scene ends in the next. A second one in a
/// scene removes itself.
/// </summary>
public class FadeCamera : SingletonMonoBehaviour<FadeCamera>
{
    // 0 is clear, 1 is black.
    float alpha = 0;

    new void Awake()
    {
        if (CheckInstance())
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Darkens from clear to black over time seconds, then calls action.
    /// </summary>
    public void FadeOut(float time, System.Action action)
    {
        StartCoroutine(Fade(0, 1, time, action));
    }

    /// <summary>
    /// Clears from black over time seconds, then calls action.
    /// </summary>
    public void FadeIn(float time, System.Action action)
    {
        StartCoroutine(Fade(1, 0, time, action));
    }

    IEnumerator Fade(float from, float to, float time, System.Action action)
    {
        float startTime = Time.time;
        while (Time.time - startTime < time)
        {
            alpha = from + (to - from) * (Time.time - startTime) / time;
            yield return null;
        }
        alpha = to;
        action();
    }

    void OnGUI()
    {
        GUI.color = new Color(0, 0, 0, alpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
    }
}
