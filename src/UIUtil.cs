/*
 * Sets the event system's selected UI object, but only in controller mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static class UIUtil {
	/// <summary>
	/// On by default; turning it off leaves the selection alone.
	/// </summary>
	public static bool ControllerMode = true;

	public static void SetInitialSelection(GameObject go){
		if(ControllerMode){
			EventSystem.current.SetSelectedGameObject(go);
		}
	}
}
