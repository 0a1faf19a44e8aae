/*
 * Game state whose exit stops ambient audio and ends the game scene's camera controller.
 */
using UnityEngine;
using ObleDor.Core.Data;
using ObleDor;
using ObleDor.Audio;

public class GameGameState : GameState
{
    public GameGameState()
    {
    }

    public override void ExitGameState()
    {
        ObleDor.Audio.AudioManager.StopAmbience();

        Singleton<GameScene>.Instance.CameraController.End();
    }
}
