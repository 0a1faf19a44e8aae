/*
 * Menu state that hides an optional root object at init, shows it on enter and hides it on exit.
 * When both a sub-controller and a state name are set, entering also closes that controller's
 * current state and loads the named one.
 */
using UnityEngine;

public class MainMenuState : State {

	[SerializeField]
	private GameObject targetRootGameObject;

	[SerializeField]
	private StateController targetStateController;

	[SerializeField]
	private string targetState = string.Empty;

	protected override void OnInit ()
	{
		base.OnInit ();

		if (null != targetRootGameObject) {
			targetRootGameObject.SetActive (false);
		}
	}

	protected override void OnEnter()
    {
        base.OnEnter();

		if (null != targetRootGameObject) {
			targetRootGameObject.SetActive (true);
		}

		if (null != targetStateController &&
			false == string.IsNullOrEmpty (targetState)) {
			targetStateController.CloseState ();
			targetStateController.LoadState (targetState);
		}
    }

    protected override void OnExit()
    {
        base.OnExit();

		if (null != targetRootGameObject) {
			targetRootGameObject.SetActive (false);
		}
    }
}
