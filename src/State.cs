/*
 * Base class for states run by a StateController. The controller calls Init once and then Enter
 * and Exit as it switches states, and subclasses hook in through OnInit, OnEnter and OnExit. A
 * state is enabled only while it is current, so its Unity update messages run only then.
 */
using UnityEngine;
using ObleDor.Core.Data;

public abstract class State : MonoBehaviour
{
    #region Variables

    [SerializeField]
    [Header("State Settings")]
    private string stateName = null;

    private GameManager gameManager = null;
    #endregion

    #region Accssors

    public StateController StateController { get; private set; }
    public string StateName { get { return stateName; } }
    public GameManager GameManager { get { if(null == gameManager){ gameManager = Singleton<GameManager>.Instance; } return gameManager; } }
    #endregion

    public void Init(StateController stateController)
    {
        this.StateController = stateController;
        this.enabled = false;

        OnInit();
    }

    public void Enter()
    {
        this.enabled = true;
        OnEnter();
    }

    public void Exit()
    {
        OnExit();
        this.enabled = false;
        // Also cancels Invoke calls scheduled on this component.
        CancelInvoke();
    }

    #region Helper Methods

    public void LoadState(string stateName)
    {
        StateController.LoadState(stateName);
    }

    public void LoadState(State state)
    {
        StateController.LoadState(state);
    }
    #endregion

    protected virtual void OnInit() { }
    protected virtual void OnEnter() { }
    protected virtual void OnExit() { }
}
