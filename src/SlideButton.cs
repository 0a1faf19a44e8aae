/*
 * Touch strip that turns finger positions into a value on a named virtual axis and lights the left
 * and right button animators. Each pointer's horizontal position is stored by pointer id.
 * UpdateOffsetValue averages all active pointers into totalOffset and sets the button states, and
 * Update eases the axis toward that average every frame. Pointer-up and end-drag remove the
 * pointer so its offset stops counting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

using CrossPlatformInputManager = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

[RequireComponent(typeof(RectTransform))]
public class SlideButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	[SerializeField]
	private Canvas uiCanvas;

	[SerializeField]
	private string axis;

	[SerializeField]
	private Animator leftButton;

	[SerializeField]
	private Animator rightButton;

	[SerializeField]
	private float responseSpeed = 3f;

	[SerializeField]
	private float returnToCenterSpeed = 10f;

	private RectTransform rectTransform;
	private Vector2 localPoint;

	/// <summary>
	/// Keyed by pointer id so that several fingers can be held at once; an entry exists only while
	/// that pointer is down.
	/// </summary>
	private Dictionary<int, float> targetOffsets = new Dictionary<int, float>();

	private CrossPlatformInputManager.VirtualAxis axisReference;

	private bool receivingInput = false;

	private float totalOffset;

	private void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
	}

	public void OnPointerDown(PointerEventData data)
	{
		UpdateTouchPosition( data.position, data.pointerId );
	}

	public void OnPointerUp(PointerEventData data)
	{
		CancelInput( data.pointerId );
	}

	public void OnInitializePotentialDrag(PointerEventData data)
	{
		UpdateTouchPosition( data.position, data.pointerId );
	}

	public void OnBeginDrag(PointerEventData data)
	{
		UpdateTouchPosition( data.position, data.pointerId );
	}

	public void OnDrag(PointerEventData data)
	{
		UpdateTouchPosition( data.position, data.pointerId );
	}

	public void OnEndDrag(PointerEventData data)
	{
		CancelInput( data.pointerId );
	}

	// Update the local position stored in the utility.
    private void UpdateTouchPosition( Vector2 screenPosition, int pointerID)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle( rectTransform, screenPosition, uiCanvas.worldCamera, out localPoint );

		// clamp local point to be in range -1 to 1 based on height
		float maxXValue = rectTransform.rect.height * .25f;
		localPoint.x = Mathf.Clamp( localPoint.x / maxXValue, -1f, 1f);
		// The average and the button triggers are recomputed only for a new pointer or a changed
		// value, so repeated drag events at the same spot do nothing.
		if( false == targetOffsets.ContainsKey(pointerID) ||
			targetOffsets[pointerID] != localPoint.x )
		{
			targetOffsets[pointerID] = localPoint.x;
			UpdateOffsetValue();
		}
    }

	private void CancelInput( int pointerID )
	{
		if( targetOffsets.ContainsKey( pointerID ) )
		{
			targetOffsets.Remove( pointerID );
			UpdateOffsetValue();
		}
	}

	private void UpdateOffsetValue()
	{
		receivingInput = 0 < targetOffsets.Count;

		totalOffset = 0f;

		bool left = false;
		bool right = false;
		// Left and right are tracked separately, so fingers at 0.5 and -1 light both buttons while
		// the average is -0.25.
		foreach( KeyValuePair<int,float> targetData in targetOffsets )
		{
			if( 0 > targetData.Value )
			{
				left = true;
			}
			else if( 0 < targetData.Value )
			{
				right = true;
			}

			totalOffset += targetData.Value;
		}

		// With no pointers left, totalOffset stays 0, and Update then eases the axis toward it.
		if( receivingInput )
		{
			totalOffset /= targetOffsets.Count;
		}

		ToggleButtonState( leftButton, left );
		ToggleButtonState( rightButton, right );
	}

	private void ToggleButtonState(Animator buttonAnimator, bool pressed)
	{
		if( null == buttonAnimator )
		{
			return;
		}

		if( pressed )
		{
			// The opposite trigger is reset so that a trigger set earlier and not yet consumed
			// does not fire afterwards.
			buttonAnimator.ResetTrigger("Normal");
			buttonAnimator.SetTrigger("Pressed");
		}
		else
		{
			buttonAnimator.SetTrigger("Normal");
			buttonAnimator.ResetTrigger("Pressed");
		}
	}

	private void OnEnable()
    {
        targetOffsets.Clear();
        UpdateOffsetValue();
        if (!CrossPlatformInputManager.AxisExists(axis))
        {
            // we don't have an axis called this in UnityInputManager, so make a new one
            // on mobile, this adds one without saving it to the project
            // on standalone, it looks the same since it shows up the in input manager
            // but the difference here is that you still need to change the input manager values yourself
            // and save them (does not edit the project settings)
            axisReference = new CrossPlatformInputManager.VirtualAxis( axis );
            CrossPlatformInputManager.RegisterVirtualAxis( axisReference );
        }
        else
        {
            // we already have an axis with this name, store a reference here
			axisReference = new CrossPlatformInputManager.VirtualAxis( axis );
        }
    }

    private void Update()
    {
		float currentValue = CrossPlatformInputManager.GetAxis( axis );
        // Without input the axis returns to 0 at responseSpeed, not at returnToCenterSpeed.
        if (receivingInput)
        {
			// While input is held, moving back toward zero or across it uses returnToCenterSpeed,
			// which defaults higher than responseSpeed, so reversing direction is quicker.
			if ( 0f == totalOffset || 
				0 > currentValue * totalOffset )	// crossing over zero
            {
				currentValue = Mathf.MoveTowards( currentValue, totalOffset, returnToCenterSpeed * Time.deltaTime );
            }
            else
            {
				currentValue = Mathf.MoveTowards( currentValue, totalOffset, responseSpeed * Time.deltaTime );
            }
        }
        else
        {
			// auto-return back to center
			currentValue = Mathf.MoveTowards( currentValue, totalOffset, responseSpeed * Time.deltaTime );
        }

		CrossPlatformInputManager.SetAxis( axis, currentValue );
    }
}
