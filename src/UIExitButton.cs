/*
 * On Escape, asks through the main menu's confirmation popup whether to quit, and quits if the
 * player confirms.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class UIExitButton : MonoBehaviour {

    /// <summary>
    /// Stays set while the exit popup is open so repeated Escape presses don't queue more popups;
    /// either answer clears it.
    /// </summary>
    private bool locked;

    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)){
            if(!locked){
                MainMenuScene.Instance.ConfirmationPopup
                    .AddMessage("Exit Game", "Are you sure you want to exit Going Nuts 2?", ConfirmationPopup.MessageType.OkCancel, OnExit, OnReturn, "Exit", "Return");
                locked = true;
            }
        }
    }

    private void OnExit(){
        locked = false;
        Application.Quit();
    }

    private void OnReturn(){
        locked = false;
    }

}
