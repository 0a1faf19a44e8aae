/*
 * Loads the run behind the loading screen. Entering resets time scale, registers IsReady as the
 * GameManager's load check and starts Load. Load spawns the player, prepares effects and
 * initialises the level over several frames, then sets isLoaded. When the loading screen starts
 * fading out, the start state is loaded.
 */
using System.Collections;
using UnityEngine;
using ObleDor.Core.Data;

public class WaitForLoadPlayState : PlayState
{
    [SerializeField]
    private string startGameStateName = "start";
    private bool isLoaded;

    protected override void OnEnter()
    {
        base.OnEnter();
        Time.timeScale = 1f;
        this.GameManager.SetLoadCheck(new LoadingScreen.LoadCheck(this.IsReady));
        this.GameManager.LoadingScreen.onFadeOutStart += this.FinishedLoadScreen;
        StartCoroutine(Load());
    }

    private void FinishedLoadScreen()
    {
        base.LoadState(this.startGameStateName);
    }

    private IEnumerator Load()
    {
        this.isLoaded = false;

        yield return null;
        this.GameScene.PlayerManager.Spawn();

        this.GameScene.PlayerManager.CharacterCustomizer.SetGameAnimation();

        yield return null;
        Singleton<GamePlayEffectLibrary>.Instance.Ready();
        this.GameScene.GameLevelManager.Init();

        yield return null;
        this.isLoaded = true;
    }

    private bool IsReady()
    {
        return this.isLoaded;
    }
}
