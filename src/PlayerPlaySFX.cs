/*
 * Player effect that plays a fixed audio asset through AudioManager plus a random clip from a
 * PlayRandomSFX.
 */
using UnityEngine;
using ObleDor.Audio;

[RequireComponent(typeof(PlayerEntity))]
public class PlayerPlaySFX : PlayerEffect
{
    [SerializeField] private AudioAsset audioAsset;
    [SerializeField] private PlayRandomSFX playRandom;

    public override void Play()
    {
        AudioManager.PlayAudio(audioAsset);

        playRandom.Play();
    }
}
