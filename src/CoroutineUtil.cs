/*
 * Coroutine helpers to pass to StartCoroutine: one runs a callback after a delay, the other
 * animates a number shown in a text field.
 */
using System;
using System.Collections;
using UnityEngine;
using ObleDor.Math;
using TMPro;

public static class CoroutineUtil
{
    /// <summary>
    /// Uses unscaled time, so the delay still passes while Time.timeScale is 0. A null callback
    /// ends at once without waiting.
    /// </summary>
    public static IEnumerator InvokeRealtime(Action method, float time)
    {
        if (null == method)
        {
            yield break;
        }

        yield return new WaitForSecondsRealtime(time);
        method.Invoke();
    }

    /// <summary>
    /// Each frame takes the easing function's value for t/time and truncates it to an int; for
    /// example, linear from 0 to 100 over 2 s shows 50 after 1 s. The closing write shows the exact
    /// target, since the last fraction can go past 1.
    /// </summary>
    public static IEnumerator TweenNumberText(
        TextMeshProUGUI textField, 
        int from, 
        int to, 
        float time,
        EaseType easeType = EaseType.Linear,
        string format = "{0:N0}")
    {
        var t = 0f;
        var easeFunc = Ease.GetEaseFunction(easeType);
        var value = from;
        textField.text = string.Format(format, value);

        while (t < time)
        {
            yield return null;
            t += Time.deltaTime;
            value = (int)easeFunc(from, to, t / time);
            textField.text = string.Format(format, value);
        }

        textField.text = string.Format(format, to);
    }
}
