/*
 * Serializable list of assets. Play picks one at random and passes it to AudioManager with an
 * optional delay.
 */
using UnityEngine;
using ObleDor.Audio;

[System.Serializable]
public class PlayRandomSFX
{
	[SerializeField]private ObleDor.Audio.AudioAsset[] sfx;
	
	public void Play()
	{
		Play(0.0f);
	}
	
	public void Play(float delay)
	{
		if(sfx.Length > 0)
		{
			// The integer Random.Range excludes its maximum, so any index is valid.
			ObleDor.Audio.AudioAsset audioAsset = sfx[Random.Range(0, sfx.Length)];
			ObleDor.Audio.AudioManager.PlayAudio(audioAsset, delay);
		}
	}
}
