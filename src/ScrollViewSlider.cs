/*
 * Mirrors a horizontal ScrollRect's position on a Slider each frame, and shows the left and right
 * arrows while more content lies in that direction.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class ScrollViewSlider : MonoBehaviour 
{
    [SerializeField] private ScrollRect       scrollRect;
    [SerializeField] private GameObject       leftArrow;
    [SerializeField] private GameObject       rightArrow;
    [SerializeField, HideInInspector] private Slider slider;

	private float contentPosition;
    private float contentWidth;

    private const float arrowPadding = 0.01f;

    /// <summary>
    /// Also runs in the editor, so the hidden slider reference is filled in and serialized without
    /// a manual assignment.
    /// </summary>
    private void OnValidate()
    {
        Validate();
    }
	private void Awake()
    {
        Validate();        
	}

    private void Validate()
    {
        if (null == slider)
        {
            slider = GetComponent<Slider>();
        }
    }

	private void LateUpdate () 
	{
		if (null != scrollRect)
        {
            // Content narrower than the viewport cannot scroll, so the slider resets and both
            // arrows hide.
            if (scrollRect.content.sizeDelta.x < scrollRect.viewport.sizeDelta.x)
            {
                slider.value = 0;
                SetArrow(leftArrow, false);
                SetArrow(rightArrow, false);
            }
            else
            {
                slider.value = scrollRect.horizontalNormalizedPosition;

                contentPosition = Mathf.Abs(scrollRect.content.anchoredPosition.x);
                contentWidth = scrollRect.content.sizeDelta.x;

                // The left arrow shows while the content offset is more than arrowPadding from
                // zero. The right arrow shows while the offset is less than the furthest it can
                // scroll (content width less viewport width) minus arrowPadding. Abs makes either
                // sign of the anchored x count the same way.
                SetArrow(leftArrow, (arrowPadding < contentPosition));
                SetArrow(rightArrow, (contentWidth - scrollRect.viewport.sizeDelta.x - arrowPadding > contentPosition));
            }
        }
	}

    private void SetArrow(GameObject arrow, bool active)
    {
        if (null != arrow && arrow.activeSelf != active)
        {
            arrow.SetActive(active);
        }
    }
}
