/*
 * Event-name string constant for nuts collected in a run.
 */
using UnityEngine;

public static class EventList
{
    public const string RunNutsCollected = "runNutsCollected";
}
