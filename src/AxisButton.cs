/*
 * UI button that adds its value to an AxisButtonPair's target while held and removes it on
 * release, keyed by itself so repeated presses are counted once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AxisButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField]
	private AxisButtonPair controller;
	[SerializeField]
	private float value = 0f;

	public void OnPointerDown(PointerEventData data)
	{
		controller.AddTargetValue( this, value );
	}

	public void OnPointerUp(PointerEventData data)
	{
		controller.SubtractTargetValue( this, value );
	}
}
