/*
 * Plays an effect's three-part sound in one coroutine: an optional start clip, a loop held for a
 * given time, then an end clip. GamePlayEffect calls PlaySfx with its Length when starting and
 * Stop when restarting or stopping; destroying the component also calls Stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Audio;

public class GamePlayEffectSfxInfo : MonoBehaviour {

    [SerializeField]
    private AudioAsset startSfx;
    [SerializeField]
    private AudioAsset loopSfx;
    [SerializeField]
    private AudioAsset endSfx;
    [SerializeField]
    private bool subtractStartFromLoopTime;
    [SerializeField]
    private bool subtractEndFromLoopTime;

    private Coroutine coroutine;
    private AudioSource loop;

    void OnDestroy() {
        Stop();
    }

    public void PlaySfx(float loopTime) {
        // With both flags set the loop is shortened so all three parts fit the given time; e.g. 5
        // s total, 0.5 s start and 1 s end leave a 3.5 s loop.
        if (subtractStartFromLoopTime && null != startSfx) {
            loopTime -= startSfx.audioClip.length;
        }
        if (subtractEndFromLoopTime && null != endSfx) {
            loopTime -= endSfx.audioClip.length;
        }

        coroutine = StartCoroutine(_playSfx(loopTime));
    }

    System.Collections.IEnumerator _playSfx(float loopTime) {
        if (null != startSfx) {
            AudioManager.PlayAudio(startSfx);
            // The loop only starts after the start clip has played through.
            yield return new WaitForSeconds(startSfx.audioClip.length);
        }
        loop = AudioManager.PlayAudio(loopSfx);
        yield return new WaitForSeconds(loopTime);
        if (null != loop) {
            loop.Stop();
            loop = null;
        }
        AudioManager.PlayAudio(endSfx);
    }

    public void Stop() {
        // Stopping also cancels the coroutine, so an end clip that has not yet played will not
        // play.
        if (null != loop) {
            loop.Stop();
        }

        if (null != coroutine) {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }
}
