// Stand-in for UnityEngine.UI's controls (Selectable, Button, Slider, ScrollRect) and UnityEngine.CanvasGroup.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool ignoreParentGroups { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // Like Unity: an enabled CanvasGroup above that is not interactable blocks it, up to one that ignores parents.
        public virtual bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Unity checks every CanvasGroup on one object before stopping at one that ignores
                // parents; here such a group returns true at once, skipping later groups on the
                // same object.
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity also requires the left pointer button; this PointerEventData has no button, so
            // any click counts.
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float current;

        /// <summary>
        /// Unity re-clamps the value when minValue or maxValue changes; here the bounds apply only
        /// on the next set.
        /// </summary>
        public float minValue { get; set; } = 0f;

        public float maxValue { get; set; } = 1f;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    // Content is laid out from the viewport's left and top edge: x scrolls left, y scrolls up.
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        public RectTransform viewport { get; set; }

        private RectTransform ViewRect
        {
            get { return viewport != null ? viewport : transform as RectTransform; }
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                float hidden = content.sizeDelta.x - ViewRect.sizeDelta.x;
                return hidden > 0f ? -content.anchoredPosition.x / hidden : 0f;
            }
            set
            {
                float hidden = Mathf.Max(0f, content.sizeDelta.x - ViewRect.sizeDelta.x);
                content.anchoredPosition = new Vector2(-value * hidden, content.anchoredPosition.y);
            }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                float hidden = content.sizeDelta.y - ViewRect.sizeDelta.y;
                return hidden > 0f ? 1f - content.anchoredPosition.y / hidden : 1f;
            }
            set
            {
                float hidden = Mathf.Max(0f, content.sizeDelta.y - ViewRect.sizeDelta.y);
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1f - value) * hidden);
            }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                horizontalNormalizedPosition = value.x;
                verticalNormalizedPosition = value.y;
            }
        }
    }
}
