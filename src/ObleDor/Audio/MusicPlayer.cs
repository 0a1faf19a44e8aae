/*
 * Hands its music asset to AudioManager.SwapMusic, in Start when playOnStart is set or whenever
 * Play is called.
 */
using UnityEngine;

namespace ObleDor.Audio
{
	public class MusicPlayer : MonoBehaviour 
	{
		#region serialized variables
		[SerializeField] private AudioAsset audioAsset;
		[SerializeField] private bool playOnStart = true;
		[SerializeField] private float fadeInTime = 1.0f;
		#endregion
		
		void OnValidate()
		{
			// Negative fade times are clamped to zero in the editor.
			if(fadeInTime < 0)
			{
				fadeInTime = 0;
			}
		}
		
		void Start () 
		{
			if(playOnStart)
			{
				Play();
			}
		}
		
		public void Play()
		{
			// A positive fadeInTime is used for both the fade-in and the fade-out. Zero calls the
			// overload that takes no fade times.
			if(fadeInTime > 0.0f)
			{
				AudioManager.SwapMusic(audioAsset, fadeInTime, fadeInTime);
			}
			else
			{
				AudioManager.SwapMusic(audioAsset);
			}
		}
	}
}
