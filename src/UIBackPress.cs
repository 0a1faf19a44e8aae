/*
 * Pressing Escape loads the configured state through the controller of the UIState on the same
 * object, and this works only while that object is active.
 */
using UnityEngine;

[RequireComponent(typeof(UIState))]
public class UIBackPress : MonoBehaviour {

    [SerializeField] private string targetState;

    private UIState uiState;

	private void Awake () {
        uiState = GetComponent<UIState>();
    }
	
    private void Update(){
        if(Input.GetKeyDown(KeyCode.Escape)){
            uiState.StateController.LoadState(targetState);
        }
    }
}
