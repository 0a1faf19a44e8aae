/*
 * Controller connection states; Error is -1, then Disconnected 0 through Connected 3.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum GvrConnectionState
{
    Error = -1,
    Disconnected,
    Scanning,
    Connecting,
    Connected,
}
