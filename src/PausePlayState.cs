/*
 * Pauses play: entering stops game time, opens the pause menu and fades ambience in; exiting
 * restores time scale 1 and reverses both.
 */
using UnityEngine;
using ObleDor.Core.Data;
using ObleDor.Audio;

public class PausePlayState : PlayState
{
    [SerializeField]
    private float ambienceFadeTime = 1f;
    
    protected override void OnEnter()
    {
        base.OnEnter();
        Time.timeScale = 0f;
        this.GameScene.PauseMenu.Open();
        AudioManager.FadeAmbienceIn(ambienceFadeTime);
    }

    protected override void OnExit()
    {
        base.OnExit();
        Time.timeScale = 1f;
        this.GameScene.PauseMenu.Close();
        AudioManager.FadeAmbienceOut(ambienceFadeTime);
    }
}
