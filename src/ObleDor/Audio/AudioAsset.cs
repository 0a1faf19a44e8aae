/*
 * Asset holding one clip and the playback settings that AudioManager.Play copies onto a source,
 * including the type that selects a mixer group.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace ObleDor.Audio
{
	[CreateAssetMenu(fileName="audioAsset")]
	public class AudioAsset : ScriptableObject
	{
	   #region public variables
		public AudioClip audioClip;
		public AudioType audioType = AudioType.Sfx;
		
		[Range(0,1)]
		public float defaultVolume = 1.0f;
		
		[Range(0,255)]
		public int defaultPriority = 128;
		
		[Range(-3,3)]
		public float defaultPitch = 1.0f;
	   
		/// <summary>
		/// Play adds a random value in [-pitchRange, pitchRange] to defaultPitch. For example, 1.0
		/// and 0.1 give a pitch between 0.9 and 1.1.
		/// </summary>
		[Range(0,1)]
		public float pitchRange = 0;
		
		public bool loop = false;
	   #endregion
	}
}
