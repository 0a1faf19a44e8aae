/*
 * Sets its own AudioSource's volume from AudioManager's stored master and per-type levels each
 * time the component is enabled. OnValidate caches the source.
 */
using UnityEngine;

namespace ObleDor.Audio
{
	[RequireComponent(typeof(AudioSource))]
	public class AudioAsset3DPlayer : MonoBehaviour 
        {
		[SerializeField] private AudioType audioType = AudioType.Sfx;
                [HideInInspector]
                [SerializeField]
                private AudioSource audioSource;

		void OnValidate()
		{
			if(null == audioSource)
			{
				audioSource = GetComponent<AudioSource>();
			}
		}

		void OnEnable ()
		{
			// The level is read only on enable, so later slider changes apply after re-enabling.
			// For example, master 0.8 and Sfx 0.5 give 0.4.
			audioSource.volume = ObleDor.Audio.AudioManager.MasterVolume * ObleDor.Audio.AudioManager.GetVolume(audioType);
		}
	}
}
