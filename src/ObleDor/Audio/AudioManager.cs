/*
 * Central sound player. Pooled AudioSources on this object play one-shot assets: Play takes an
 * idle pooled source or adds one up to maxSources, copies the asset's settings onto it, and routes
 * it to the mixer group for its type. Music and ambience each go through their own
 * SingularAudioChannel, driven by the static swap, pitch and fade calls. Volume levels are static
 * fields loaded from PlayerPrefs, written back when changed, and pushed to the mixer as decibels.
 * The static playback calls return early when no instance exists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;
using ObleDor.Math;
using ObleDor.Core.Data;

namespace ObleDor.Audio
{
    public class AudioManager : ObleDor.Core.Data.Singleton<AudioManager> 
	{
        #region public variables

        /// <summary>
        /// These are static, so the levels are readable without an instance. AudioAsset3DPlayer and
        /// SecondaryEnvironmentAudio multiply MasterVolume by a per-type level read from here.
        /// </summary>
        public static float MasterVolume
                {
			get { return masterVolume; }
		}

		public static float MusicVolume
                {
			get { return musicVolume; }
		}

		public static float SfxVolume
                {
			get { return sfxVolume; }
		}

		public float AmbientVolume
                {
			get { return ambientVolume; }
        	}

		public static float VoiceVolume
                {
			get { return voiceVolume; }
		}

	    public AudioSnapshotHandler SnapshotHandler
                {
			get { return snapshotHandler; }
	 	}

	    #endregion

		#region private constants
		/// <summary>
		/// Names of mixer parameters that ResetVolumes writes decibel values to, so the mixer must
		/// expose parameters with exactly these names.
		/// </summary>
		private const string MasterVolumeChannel = "masterVol";
		private const string MusicVolChannel     = "musicVol";
		private const string SfxVolChannel       = "sfxVol";
		private const string AmbientVolChannel   = "ambientVol";
		private const string VoiceVolChannel     = "voiceVol";
		#endregion

        #region private variables
        /// <summary>
        /// Pool of one-shot sources, grown on demand by GetChannel and never shrunk. Each entry
        /// wraps an AudioSource added to this GameObject.
        /// </summary>
        private List <AudioChannel> audioChannels = new List<AudioChannel>();
        /// <summary>
        /// When false, Play and PlayDelayed start nothing. MuteAudio sets it and also stops current
        /// playback.
        /// </summary>
        private bool enableAudio = true;

        #region audiomixer groups
		[SerializeField]
        private AudioMixer mixer;
        [SerializeField]
        private AudioMixerGroup musicMixerGroup;
        [SerializeField]
        private AudioMixerGroup sfxMixerGroup;
        [SerializeField]
        private AudioMixerGroup ambientMixerGroup;
        [SerializeField]
        private AudioMixerGroup voicMixerGroup;
        #endregion

        #region singular channels
		[SerializeField]
        private SingularAudioChannel musicChannel;
        [SerializeField]
        private SingularAudioChannel ambientChannel;
        #endregion

        #region snapshots
        [SerializeField]
        private AudioSnapshotHandler snapshotHandler;
        #endregion

        /// <summary>
        /// Cap on pooled sources. Once the cap is reached and every source is playing, further
        /// one-shots are dropped.
        /// </summary>
        [SerializeField]
        private int maxSources = 10;

        #endregion
		
		#region private volume variables
		/// <summary>
		/// Linear levels in 0..1. They stay at 1 until Init reads saved values.
		/// </summary>
		private static float masterVolume = 1.0f;
		private static float musicVolume = 1.0f;
		private static float sfxVolume = 1.0f;
		private static float ambientVolume = 1.0f;
		private static float voiceVolume = 1.0f;
		#endregion
		
		protected override void Init()
                {
                        if (PlayerPrefs.HasKey("mute"))
                        {
                                // The "mute" key stores whether audio is enabled, because
                                // MuteAudio writes !mute, so 1 means sound on. A missing key
                                // leaves audio enabled.
                                enableAudio = System.Convert.ToBoolean(PlayerPrefs.GetInt("mute"));
                        }
			masterVolume = PlayerPrefs.GetFloat("Master Volume", masterVolume);
			musicVolume = PlayerPrefs.GetFloat("Music Volume", musicVolume);
			sfxVolume = PlayerPrefs.GetFloat("SFX Volume", sfxVolume);
			ambientVolume = PlayerPrefs.GetFloat("Ambient Volume", ambientVolume);
			voiceVolume = PlayerPrefs.GetFloat("Voice Volume", voiceVolume);

			// Each singular channel is given the mixer group that matches its own AudioType.
			musicChannel.Init(GetMixerGroup(musicChannel.AudioType));
			ambientChannel.Init(GetMixerGroup(ambientChannel.AudioType));
		}

		void Start()
		{
			// Pushes the levels loaded in Init into the mixer.
			ResetVolumes();
		}

		#region private methods
		/// <summary>
		/// Reuses the first pooled source that is not playing. It adds a new source only when all
		/// existing ones are busy, and reports false once maxSources busy sources exist. For
		/// example, with maxSources 10 and ten sounds playing, the eleventh request fails and Play
		/// returns null.
		/// </summary>
		private bool GetChannel(out AudioChannel retChannel)
		{
			retChannel = null;
			for (int i = 0; i < audioChannels.Count; i++)
                        {
				AudioChannel channel = audioChannels[i];
				if(false == channel.IsActive)
				{
					retChannel = channel;
					return true;
				}
			}

			if(audioChannels.Count < maxSources)
			{
				retChannel = new AudioChannel(gameObject.AddComponent<AudioSource>()); 
				audioChannels.Add(retChannel);
				return true;
			}
			
			return false;
		}
		#endregion
		
		#region static methods
		public static void SwapMusic(AudioAsset nextSong)
                {
            		 // Without an instance these static calls have no effect.
            		 if(null == Instance)
			 {
				return;
			 }
			Instance.musicChannel.SwapAudio(nextSong);
		}

		public static void SwapMusic(AudioAsset nextSong, float fadeIn, float fadeOut)
                {
			 if(null == Instance)
			 {
				return;
			 }
			// The final false here and in SwapAmbience, against true in CrossfadeAmbience, is the
			// only difference these wrappers pass down between a plain swap and a crossfade.
			Instance.musicChannel.SwapAudio(nextSong, fadeIn, fadeOut, false);
		}

		public static void ChangeMusicPitch(AudioAsset music, float pitch)
                {
			if(null == Instance)
			{
				return;
			}
			Instance.musicChannel.ChangePitch(music, pitch);
		}

		public static void ChangeMusicPitch(AudioAsset music, float pitch, float fadeTime)
                {
			if(null == Instance)
			{
				return;
			}
			Instance.musicChannel.ChangePitch(music, pitch, fadeTime);
		}

		public static void SwapAmbience(AudioAsset nextSong, float fadeIn, float fadeOut)
                {
			 if(null == Instance)
			 {
				return;
			 }
			Instance.ambientChannel.SwapAudio(nextSong, fadeIn, fadeOut, false);
		}


                public static void CrossfadeAmbience(AudioAsset nextSong, float fadeIn, float fadeOut)
                  {
                         if(null == Instance)
                         {
                                return;
                         }
                        Instance.ambientChannel.SwapAudio(nextSong, fadeIn, fadeOut, true);
                }

                public static void StopAmbience()
                  {
                         if(null == Instance)
                         {
                                return;
                         }
                        Instance.ambientChannel.Stop();
                }

                public static void FadeAmbienceIn(float time)
                   {
                        if (null == Instance)
                        {
                               return;
                        }
                        Instance.ambientChannel.FadeVolumeIn(time);
               }

                public static void FadeAmbienceOut(float time)
                   {
                        if (null == Instance)
                        {
                               return;
                        }
                        Instance.ambientChannel.FadeVolumeOut(time);
               }


                /// <summary>
                /// Returns the source now playing, or null when audio is disabled, the asset is
                /// null or the pool is full. Once the sound stops, the pool can hand the same
                /// source to another asset.
                /// </summary>
                public static AudioSource PlayAudio(AudioAsset asset)
                {
			if (null == Instance)
			{
				return null;
			}
			return Instance.Play(asset);
		}

		/// <summary>
		/// Returns nothing because the sound may start later.
		/// </summary>
		public static void PlayAudio(AudioAsset asset, float delay)
                {
			if (null == Instance)
			{
				return;
			}
			Instance.PlayDelayed(asset, delay);
		}
		#endregion
		
		#region public methods
		private AudioSource Play(AudioAsset asset)
		{
			if (false == enableAudio || null == asset)
			{
				return null;
			}
            
            AudioChannel channel = null;
			AudioSource audioSource = null;
			bool canPlayAudio = GetChannel(out channel);
			
			if(true == canPlayAudio)
			{
				channel.Asset = asset;
				audioSource = channel.AudioSource;
                     
				audioSource.clip = asset.audioClip;
				audioSource.volume = asset.defaultVolume;
				audioSource.loop = asset.loop;
				// The random offset is drawn on every play, so repeated sounds vary.
				audioSource.pitch = asset.defaultPitch + UnityEngine.Random.Range(-asset.pitchRange, asset.pitchRange);
				audioSource.priority = asset.defaultPriority;
				// Routing through the type's mixer group is what lets the per-type volumes reach
				// this sound. A type with no group gives null, which sends output straight to the
				// listener.
				audioSource.outputAudioMixerGroup = GetMixerGroup(asset.audioType);
				audioSource.Play();
			}
			
			return audioSource;
		}

		/// <summary>
		/// Maps Music, Sfx, Ambient and Voice to their serialized groups. Any other value, Master
		/// included, returns null.
		/// </summary>
		public AudioMixerGroup GetMixerGroup(AudioType audioType)
		{
			switch(audioType)
			{
			case AudioType.Music:
				return musicMixerGroup;
			case AudioType.Sfx:
				return sfxMixerGroup;
			case AudioType.Ambient:
				return ambientMixerGroup;
			case AudioType.Voice:
				return voicMixerGroup;
			}

			return null;
		}
		#endregion

		#region private methods
		private void PlayDelayed(AudioAsset asset, float delay)
		{
			if (!enableAudio || null == asset)
			{
				return;
			}
			
			// Delays of 0.001 s or less play at once without starting a coroutine.
			if(delay > 0.001f)
			{
				StartCoroutine(_delay(asset, delay));
			}
			else
			{
				Play(asset);
			}
		}
		
		/// <summary>
		/// WaitForSeconds follows scaled time, so a timeScale of zero also holds delayed sounds.
		/// Play re-checks enableAudio and the asset when the wait ends.
		/// </summary>
		private IEnumerator _delay(AudioAsset asset, float delay)
		{
			yield return new WaitForSeconds(delay);
			Instance.Play(asset);
		}
		#endregion

		#region static volume setter/getters
		/// <summary>
		/// Unknown values log a warning and read as silent.
		/// </summary>
		public static float GetVolume(AudioType audioType)
		{
			switch(audioType)
			{
				case AudioType.Master: return masterVolume;
				case AudioType.Music: return musicVolume;
				case AudioType.Sfx: return sfxVolume;
				case AudioType.Ambient: return ambientVolume;
				case AudioType.Voice: return voiceVolume;
			}
	
			Debug.LogWarning("Unknown audio type: " + audioType.ToString());
			return 0.0f;
        }

		/// <summary>
		/// The mute state is saved at once with PlayerPrefs.Save. Unmuting only allows new plays
		/// and restarts nothing that was stopped.
		/// </summary>
		public static void MuteAudio(bool mute)
                {
                        PlayerPrefs.SetInt("mute",
					   System.Convert.ToInt16(!mute));
                        PlayerPrefs.Save();  
                        Instance.enableAudio = !mute;
                        if (mute) // stop all the players
                        {
                                List<AudioChannel> channels = Instance.audioChannels;
                        	// Stopping each pooled source also marks it idle, so GetChannel can
                        	// reuse it.
                        	for (int i = 0; i < channels.Count; i++)
			                {
                				channels[i].AudioSource.Stop();
			                }
                        
                        	Instance.musicChannel.Stop();
			          Instance.ambientChannel.Stop();

                        }

		}
		#endregion

		#region static volume setter/getters
		public static void SetChannelVolume(AudioType audioType, float volume)
                {
			// Input outside 0..1 is clamped, so 1.5 stores 1.
			volume = Mathf.Clamp01(volume);
			switch(audioType)
			{
				case AudioType.Master: 
					masterVolume = volume;
					PlayerPrefs.SetFloat("Master Volume", masterVolume);
					break;
				case AudioType.Music:
					musicVolume = volume;
					PlayerPrefs.SetFloat("Music Volume", musicVolume);
					break;
				case AudioType.Sfx:
					sfxVolume = volume;
					PlayerPrefs.SetFloat("SFX Volume", sfxVolume);
					break;
				case AudioType.Ambient:
					ambientVolume = volume;
					PlayerPrefs.SetFloat("Ambient Volume", ambientVolume);
					break;
				case AudioType.Voice:
					voiceVolume = volume;
					PlayerPrefs.SetFloat("Voice Volume", voiceVolume);
					break;
				default:
					Debug.LogWarning("Unknown audio type: " + audioType.ToString());
					// An unknown type returns before the mixer is touched.
					return;
			}
			
			// Without an instance the value is still stored and set in PlayerPrefs. It reaches the
			// mixer when an instance's Start calls ResetVolumes.
			if(null != Instance)
			{
				Instance.ResetVolumes();
			}
		}
		
		/// <summary>
		/// Rewrites all five mixer parameters from the static levels, not just the one that
		/// changed.
		/// </summary>
		private void ResetVolumes()
		{
			SetMixerVolume(MasterVolumeChannel, masterVolume);
			SetMixerVolume(MusicVolChannel, musicVolume);
			SetMixerVolume(SfxVolChannel, sfxVolume);
			SetMixerVolume(AmbientVolChannel, ambientVolume);
			SetMixerVolume(VoiceVolChannel, voiceVolume);
		}
		
		private void SetMixerVolume(string channel, float volume)
		{
			// For example, 0.5 becomes about -12 dB through AudioUtil.
			float dB = AudioUtil.VolumeLevelToDb(volume);
			mixer.SetFloat(channel, dB);
		}
		#endregion
		
		#region AudioChannel
		/// <summary>
		/// Pairs a pooled AudioSource with the asset last assigned to it.
		/// </summary>
		private class AudioChannel
		{
			public AudioSource AudioSource{ get{ return audioSource;}}
			public AudioAsset Asset{ get{ return asset;} set{ asset = value;}}
			/// <summary>
			/// A source counts as busy only while it is playing, so a paused or finished source is
			/// free for reuse.
			/// </summary>
			public bool IsActive{ get{ return audioSource.isPlaying;}}
			
			private AudioSource audioSource;
			private AudioAsset asset;
			
			public AudioChannel(AudioSource audioSource)
			{
				this.audioSource = audioSource;
			}
		}
		#endregion
	}
}
