/*
 * Finds every State under this object, initialises each one in Awake, and keeps at most one
 * current. Loading a state exits the old one before entering the new one. States are looked up by
 * StateName, and the start state loads in Start unless that is turned off.
 */
using UnityEngine;

public class StateController : MonoBehaviour
{
    #region Variabnles

    private State[] states = null;
    private State currentState = null;

    [SerializeField]
    private string startState = string.Empty;

    [SerializeField]
    private bool loadStateOnStart = true;
    #endregion

    #region Monobehavior Events

    void Awake()
    {
        // The true argument includes inactive children, so states on disabled objects are still
        // found and initialised.
        states = GetComponentsInChildren<State>(true);

        for (int i = 0; i < states.Length; i++)
        {
            states[i].Init(this);
        }
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so all states have had Init before the first
    /// Enter.
    /// </summary>
    void Start()
    {
        if (loadStateOnStart)
        {
            LoadState(startState);
        }
    }
    #endregion

    /// <summary>
    /// Load this starting state
    /// </summary>
    public void LoadStartState()
    {
        LoadState(startState);
    }

    /// <summary>
    /// Sets the Current State to the given stateName of an attached state.
    /// </summary>
    public void LoadState(string stateName)
    {
        State state = null;

        if (GetState(stateName, out state))
        {
            LoadState(state);
        }
    }

    /// <summary>
    /// Sets the current State to the given state.
    /// </summary>
    public void LoadState(State state)
    {
        // Null, which is also the result for an unknown name, or the current state leaves the
        // current state running without re-running Exit and Enter.
        if (null == state || state == currentState)
            return;

        if (null != currentState)
        {
            currentState.Exit();
        }

        // Assigned before Enter, so a state that loads another from OnEnter is itself exited
        // correctly.
        currentState = state;
        currentState.Enter();
    }

    /// <summary>
    /// Closes the current state
    /// </summary>
    public void CloseState()
    {
        if(null != currentState)
        {
            currentState.Exit();
        }

        currentState = null;
    }

    protected bool GetState(string stateName, out State retState)
    {
        if (states == null)
        {
            retState = null;

            return false;
        }

        for (int i = 0; i < states.Length; i++)
        {
            retState = states[i];

            // The first state with a matching name wins, so later states sharing that name cannot
            // be loaded by name.
            if (retState.StateName.Equals(stateName))
            {
                return true;
            }
        }

        retState = null;

        return false;
    }
}
