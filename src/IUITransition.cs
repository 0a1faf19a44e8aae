/*
 * Animates a transform in or out, reporting the end through a completion callback or an
 * interruption callback.
 */
using UnityEngine;
using System;

public interface IUITransition
{
    void TransitionIn(Transform toTransition, Action completeCallback, Action interruptCallback);

    void TransitionOut(Transform toTransition, Action completeCallback, Action interruptCallback);
}
