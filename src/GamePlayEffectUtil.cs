/*
 * Coroutine helpers that drive effect timelines frame by frame and call back when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Math;

public static class GamePlayEffectUtil {

    /// <summary>
    /// Calls onUpdate with from at once, then every frame with the eased value at elapsed/length,
    /// and finally with exactly to before onFinished, so the last value is exact even when the
    /// final frame overshoots length.
    /// </summary>
    public static IEnumerator Ramp(float from, float to, float length, EaseType easeType, System.Action<float> onUpdate, System.Action onFinished) {
        float time = 0;
        float lerp = from;
        onUpdate(lerp);

        Ease.EaseFunc easeFunc = Ease.GetEaseFunction(easeType);
        yield return null;

        while (time < length) {
            time += Time.deltaTime;
            lerp = easeFunc(from, to, time / length);
            onUpdate(lerp);
            yield return null;
        }

        lerp = to;
        onUpdate(lerp);
        onFinished();
    }

    /// <summary>
    /// Waits one frame, then calls onUpdate each frame until length seconds of frame time have
    /// passed, then onFinished; a length of zero or less goes straight to onFinished after that
    /// first frame.
    /// </summary>
    public static IEnumerator Update(float length, System.Action onUpdate, System.Action onFinished) {
        float time = 0;
        yield return null;

        while (time < length) {
            time += Time.deltaTime;
            onUpdate();
            yield return null;
        }

        onFinished();
    }

}
