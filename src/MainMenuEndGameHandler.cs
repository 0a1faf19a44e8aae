/*
 * Leaves the end-of-round screen. Open shows the end-game menu, and OpenMainMenu clears every
 * end-of-round animator flag and then, after transitionDelay seconds, switches the main menu to
 * its Default state.
 */
using System.Collections;
using UnityEngine;
using ObleDor.Core.Data;

public class MainMenuEndGameHandler : MonoBehaviour {

	[SerializeField]
	private EndGameMenu endGameMenu;

	private bool disabled = false;

	[SerializeField]
	private float transitionDelay = 0.5f;

	public void Open()
	{
		endGameMenu.Open();
		disabled = false;
	}

	public void OpenMainMenu()
	{
		if (! disabled) {
			MainMenuScene.Instance.PlayerManager.PlayerAnimator.SetBool("injured", false);

			// The Game level was set to the end of round state, so it's time to leave
			endGameMenu.cameraAnimator.SetBool ("isEndOfRound", false);
			endGameMenu.EndGameUIAnimator.SetBool ("isEndOfRound", false);

			MainMenuScene mainMenuScene = MainMenuScene.Instance;
			if (null != mainMenuScene) {
				if (null != mainMenuScene.MissionDisplayList) {
					mainMenuScene.MissionDisplayList.missionBoardAnimator.SetBool( "isEndOfRound", false );
				}
				if (null != mainMenuScene.PlayButtonAnimator)
				{
					mainMenuScene.PlayButtonAnimator.SetBool( "isEndOfRound", false );
				}
			}

			// The wait runs as a coroutine on this component, so deactivating it during the delay
			// stops the switch to Default.
			StartCoroutine(TransitionToMainMenuDelay());
		}
	}

	private IEnumerator TransitionToMainMenuDelay()
	{
		yield return new WaitForSeconds (transitionDelay);
		MainMenuScene.Instance.OpenState(MainMenuStateType.Default);
	}
}
