/*
 * Ends a run: entering locks the player, closes the HUD and fades ambience out, then after
 * transitionWipeDelay opens the loading screen. Once the loading screen calls back, the scene
 * returns to the menu at the end of a frame.
 */
using UnityEngine;
using ObleDor.Core.Data;
using ObleDor.Audio;

public class EndPlayState : PlayState
{
    [SerializeField]
    private float transitionWipeDelay = 1f;
    [SerializeField]
    private float ambienceFadeOutTime = 1f;

    protected override void OnEnter()
    {
        base.OnEnter();
        this.GameScene.PlayerManager.PlayerEntity.Locked = true;
        this.GameScene.Hud.Close();
        AudioManager.FadeAmbienceOut(ambienceFadeOutTime);

        this.GameScene.PlayerManager.PlayerEntity.Locked = true;

        StartCoroutine(CoroutineUtil.InvokeRealtime(TransitionWipe, transitionWipeDelay));
    }


    protected override void OnExit()
    {
        base.OnExit();
    }

    private void TransitionWipe()
    {
        this.GameManager.LoadingScreen.Open(null, Transition);
    }

    private void Transition()
    {
        StartCoroutine(_Transition());
    }

    private System.Collections.IEnumerator _Transition()
    {
        yield return new WaitForEndOfFrame();
        this.GameScene.ReturnToMenu();
    }

}
