/*
 * Keeps a ScrollRect inside its content by clamping both normalized axes to 0..1 whenever
 * ClampRect is called; a position of (1.2, -0.1) becomes (1, 0).
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ClampScrollRect : MonoBehaviour
{
    private ScrollRect localRect = null;

    public void ClampRect()
    {
        if(null == localRect)
        {
            localRect = GetComponent<ScrollRect>();
        }

        Vector2 newPosition = localRect.normalizedPosition;
        newPosition.x = Mathf.Clamp01(newPosition.x);
        newPosition.y = Mathf.Clamp01(newPosition.y);
        localRect.normalizedPosition = newPosition;
    }
}
