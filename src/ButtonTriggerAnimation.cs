/*
 * Drives an Animator from raw pointer presses. Pressing sets the pressed trigger and releasing
 * sets the normal trigger, so the animation follows the press itself rather than a completed
 * click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonTriggerAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    #region Accessors

    public Button SourceButton { get { return GetComponent<Button>(); } }
    #endregion

    // Pull down/up states
    [SerializeField]
    public Animator TargetAnimator;

    [SerializeField]
    public string NormalTrigger = "Normal";

    [SerializeField]
    public string PressedTrigger = "Pressed";

    // Handlers
    public void OnPointerDown(PointerEventData data)
    {
        // TargetAnimator must be assigned, since neither handler checks it for null.
        TargetAnimator.SetTrigger(PressedTrigger);
    }
    public void OnPointerUp(PointerEventData data)
    {
        TargetAnimator.SetTrigger(NormalTrigger);
    }
}
