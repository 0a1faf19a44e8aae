/*
 * Event-name strings for the end of the run intro, for pausing and for resuming.
 */
using UnityEngine;

public static class RunEventList
{
    public const string IntroFinished = "introFinished";
    public const string Pause = "pause";
    public const string Resume = "resume";
}
