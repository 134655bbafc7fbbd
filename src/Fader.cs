using System.Collections;
using UnityEngine;

/// <summary>
/// Camera fade: FadeIn takes the full-screen overlay's alpha to 1 over the given seconds, FadeOut
/// takes it back to 0.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;
    public CanvasGroup overlay;

    void Awake()
    {
        Instance = this;
    }

    public void FadeIn(float time)
    {
        StartCoroutine(Fade(1, time));
    }

    public void FadeOut(float time)
    {
        StartCoroutine(Fade(0, time));
    }

    IEnumerator Fade(float target, float time)
    {
        float start = overlay.alpha;
        for(float t = 0; t < time; t += Time.deltaTime)
        {
            overlay.alpha = start + (target - start) * t / time;
            yield return null;
        }
        overlay.alpha = target;
    }
}
