/*
 * Base class for menu screens run by the state controller. Entering activates the object, runs the
 * subclass's UiOpened hook, shows or hides the main menu mission list, and sets the initial
 * selection. Exiting runs UiClosed and then deactivates the object.
 */
using UnityEngine;

using ObleDor.Core.Data;

public class UIState : State {

    [SerializeField] [Header("Ui Properties")] protected string nextUi;

    #region EventSystem

    [SerializeField] protected GameObject initialSelected;

    #endregion EventSystem

    [SerializeField] protected bool displayMissionList = false;

    /// <summary>
    /// Sealed so subclasses hook in through UiOpened and UiClosed and can't skip the activation.
    /// </summary>
    protected sealed override void OnEnter(){
        base.OnEnter();
        gameObject.SetActive(true);
        UiOpened();
        if(MainMenuScene.IsActive){
            MainMenuScene.Instance.MissionDisplayList.SetActive(displayMissionList);
            if(displayMissionList){
			    MainMenuScene.Instance.MissionDisplayList.Refresh();
            }
        }
        
        UIUtil.SetInitialSelection(initialSelected);
    }

    protected sealed override void OnExit(){
        base.OnExit();
        // The hook runs while the object is still active.
        UiClosed();
        gameObject.SetActive(false);
    }

    protected virtual void UiOpened(){}
    protected virtual void UiClosed(){}

    public void NextUi(){
        // Does nothing when nextUi is empty.
        if(!string.IsNullOrEmpty(nextUi)){
            StateController.LoadState(nextUi);
        }
    }

}
