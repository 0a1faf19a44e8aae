/*
 * Runs the base menu-state entry first, then opens the end-of-round handler.
 */
using UnityEngine;

public class MainMenuEndGameState : MainMenuState
{
	[SerializeField]
	private MainMenuEndGameHandler handler;

	protected override void OnEnter ()
	{
		base.OnEnter ();

		handler.Open ();
	}
}
