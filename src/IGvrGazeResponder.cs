/*
 * Callbacks for gaze entering, leaving or triggering on an object.
 */
using UnityEngine;

public interface IGvrGazeResponder
{
    void OnGazeEnter();

    void OnGazeExit();

    void OnGazeTrigger();
}
