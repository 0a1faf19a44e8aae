/*
 * Hover handler; deriving from IEventSystemHandler lets Unity's ExecuteEvents dispatch to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IGvrPointerHoverHandler : IEventSystemHandler
{
    void OnGvrPointerHover(PointerEventData eventData);
}
