using System.Collections;
using UnityEngine;

/// <summary>
/// The loading bar: shows a progress from 0 to 1, at once or moved there over frame time.
/// </summary>
public class SizeBar : MonoBehaviour
{
    public float progress;

    public void SetProgress(float value)
    {
        progress = value;
    }

    public void CrossToProgress(float to, float seconds, System.Action onDone)
    {
        StartCoroutine(Cross(to, seconds, onDone));
    }

    IEnumerator Cross(float to, float seconds, System.Action onDone)
    {
        float from = progress;
        float elapsed = 0f;
        while (elapsed < seconds)
        {
            SetProgress(from + (to - from) * elapsed / seconds);
            yield return null;
            elapsed += Time.deltaTime;
        }
        SetProgress(to);
        onDone();
    }
}
