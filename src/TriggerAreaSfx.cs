/*
 * Plays the assigned audio asset through the audio manager each time the player leaves the area.
 */
using UnityEngine;
using ObleDor.Audio;

public class TriggerAreaSfx : TriggerAreaEffect
{
    #region Variables

    [SerializeField]
    private AudioAsset audioAsset = null;
    #endregion
    
    public override void Play()
    {
        AudioManager.PlayAudio(audioAsset);
    }
}
