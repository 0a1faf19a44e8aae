/*
 * Drives a named CrossPlatformInput virtual axis from any number of held AxisButtons. Buttons add
 * or remove their values in targetValue, each counted once per notifier. Update eases the axis
 * toward that sum every frame, with a speed that depends on the direction of travel.
 */
using UnityEngine;
using System.Collections.Generic;

using CrossPlatformInputManager = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class AxisButtonPair : MonoBehaviour
{
	[SerializeField]
	private string axis;

	[SerializeField]
	private float responseSpeed = 3f;
	[SerializeField]
	private float returnToCenterSpeed = 3f;
    private float targetValue = 0f;

	private CrossPlatformInputManager.VirtualAxis axisReference;
	private List<object> notifiers = new List<object>();

	private void OnEnable()
    {
        // Clearing here drops any buttons still counted as held when the component was disabled,
        // so the target restarts at zero.
        notifiers.Clear();
        targetValue = 0f;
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
        // Returning to center or crossing zero uses returnToCenterSpeed, e.g. current 0.5, target
        // -1, speed 3 and a 0.02 s frame move the axis to 0.44.
        if (targetValue == 0 || 
			0 > currentValue * targetValue )	// crossing over zero
        {
			currentValue = Mathf.MoveTowards( currentValue, targetValue, returnToCenterSpeed * Time.deltaTime );
        }
        else
        {
			currentValue = Mathf.MoveTowards( currentValue, targetValue, responseSpeed * Time.deltaTime );
        }

		CrossPlatformInputManager.SetAxis( axis, currentValue );
    }

	/// <summary>
	/// Left and right buttons with values -1 and 1 held together sum to 0, which eases the axis
	/// back toward center.
	/// </summary>
	public void AddTargetValue( object notifier, float value )
    {
		if( false == notifiers.Contains(notifier) )
		{
			notifiers.Add( notifier );
			targetValue += value;
		}
    }

	public void SubtractTargetValue( object notifier, float value )
    {
		if( notifiers.Contains( notifier ) )
		{
			notifiers.Remove( notifier );
			targetValue -= value;
		}
    }
}
