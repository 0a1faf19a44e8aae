/*
 * At start, sets the EventSystem drag threshold to a fraction of the screen height or width; for
 * example, height 1920 with percent 0.02 gives 38.4, truncated to 38 pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollingSensitivityAdjustment : MonoBehaviour
{
	[SerializeField] private EventSystem eventSystem = null;

	[SerializeField] private TargetDimension targetDimension = TargetDimension.Height;

	[Range(0.0f, 1.0f), SerializeField] private float percent = 0.0f;
	
    private enum TargetDimension
    {
    	Height, Width
    }

    void Start ()
    {
    	if(TargetDimension.Height == targetDimension)
    	{
    		eventSystem.pixelDragThreshold = (int)(Screen.height * percent);
    	}
    	else
    	{
    		eventSystem.pixelDragThreshold = (int)(Screen.width * percent);
    	}
    }
}
