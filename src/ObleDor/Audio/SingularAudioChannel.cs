/*
 * Plays one track at a time through two AudioSource components that Init creates, and Init must
 * run before any other call. audioSource is always the audible side. fadeSource only carries the
 * outgoing track during a cross-fade, and the two references trade places each time one runs.
 * SwapAudio either switches clips at once or passes the job to FadeAudio, whose coroutines fade
 * the old clip out and the new one in, either one after the other or together. Pitch and
 * whole-channel volume each have their own coroutine, kept in a field, so a new fade of the same
 * kind first stops the old one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace ObleDor.Audio
{
    public class SingularAudioChannel : MonoBehaviour
    {
        /// <summary>
        /// Played at once by Init when set.
        /// </summary>
        [SerializeField] private AudioAsset defaultAudio;
        [SerializeField] private AudioType audioType;

        private AudioSource audioSource;
        /// <summary>
        /// Used only as the fading-out side of a cross-fade; CrossFadeAudioNext exchanges its role
        /// with audioSource.
        /// </summary>
        private AudioSource fadeSource;

        private AudioAsset currentAudioAsset;
        /// <summary>
        /// Queued by the fading SwapAudio. The fade coroutines promote it to currentAudioAsset
        /// after the old track has faded, or straight away for a cross-fade.
        /// </summary>
        private AudioAsset nextAudioAsset;

        /// <summary>
        /// Handle of the running fade or cross-fade coroutine, so FadeAudio and Stop can cancel it.
        /// </summary>
        private Coroutine currentFadeRoutine;
        private Coroutine volumeFadeRoutine;
        private Coroutine pitchFadeRoutine;

        public AudioType AudioType => audioType;

        /// <summary>
        /// Every other method dereferences audioSource, so this must come first. Both sources feed
        /// the same mixer group, so both sides of a cross-fade are mixed the same way.
        /// </summary>
        public void Init(AudioMixerGroup mixerGroup)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.outputAudioMixerGroup = mixerGroup;

            fadeSource = gameObject.AddComponent<AudioSource>();
            fadeSource.outputAudioMixerGroup = mixerGroup;

            if (null != defaultAudio)
            { 
                SwapAudio(defaultAudio);
            }
        }

        public void ChangePitch(AudioAsset music, float pitch)
        {
            // With a zero fade time the other overload sets the pitch in the same frame.
            ChangePitch(music, pitch, 0f);
        }

        public void ChangePitch(AudioAsset music, float pitch, float fadeTime)
        {
            // Acts only when the given asset's clip is what audioSource is playing; otherwise the
            // request is ignored, so it never lands on a track that has since replaced it.
            if (audioSource.isPlaying && audioSource.clip == music.audioClip)
            {
                if (null != pitchFadeRoutine)
                {
                    StopCoroutine(pitchFadeRoutine);
                }

                // A fade time of zero or less applies the pitch at once.
                if (0f < fadeTime)
                {
                    pitchFadeRoutine = StartCoroutine(FadePitch(pitch, fadeTime));
                }
                else
                {
                    audioSource.pitch = pitch;
                }
            } 
        }

        /// <summary>
        /// Interpolates linearly from the pitch present at start. For example, going from 1 to 1.5
        /// over 2 s gives 1.25 after 1 s. The final assignment snaps to the exact target, because
        /// the last in-loop fraction is below 1.
        /// </summary>
        private System.Collections.IEnumerator FadePitch(float targetPitch, float time)
        {
            var timer = 0f;
            var startingPitch = audioSource.pitch;

            while (timer < time)
            {
                audioSource.pitch = Mathf.Lerp(startingPitch, targetPitch, timer / time);
                timer += Time.deltaTime;
                yield return null;
            }

            audioSource.pitch = targetPitch;
            pitchFadeRoutine = null;
            yield break;
        }

        /// <summary>
        /// Instant swap with no fade. A null asset is ignored rather than stopping playback, and
        /// any fade, pitch or volume coroutine on this component is cancelled, and the outgoing side
        /// of a cross-fade silenced, before the switch.
        /// </summary>
        public void SwapAudio(AudioAsset nextAudio)
        {
            if (null == nextAudio)
            {
                return;
            }

            //Done with coroutine handling here
            StopAllCoroutines();
            fadeSource.Stop();

            // Clip, loop and pitch come from the asset, but the source keeps whatever volume it
            // had.
            currentAudioAsset = nextAudio;
            audioSource.clip = currentAudioAsset.audioClip;
            audioSource.loop = currentAudioAsset.loop;
            audioSource.pitch = currentAudioAsset.defaultPitch;
            audioSource.Play();
        }

        /// <summary>
        /// Asking for the current track does nothing, and a null asset stops the channel instead of
        /// fading. Negative times are made positive, and the new track fades in to its own
        /// defaultVolume.
        /// </summary>
        public void SwapAudio(AudioAsset nextAudio, float fadeIn, float fadeOut, bool crossfade = false)
        {
            if (nextAudio == currentAudioAsset)
            {
                return;
            }

            if (null == nextAudio)
            {
                Stop();
                return;
            }

            nextAudioAsset = nextAudio;
            var fadeOutTime = Mathf.Abs(fadeOut);
            var fadeInTime = Mathf.Abs(fadeIn);

            FadeAudio(fadeInTime, fadeOutTime, nextAudio.defaultVolume, crossfade);
        }

        /// <summary>
        /// Clears both the current and the queued asset, so afterwards any non-null asset counts as
        /// a change for the fading SwapAudio.
        /// </summary>
        public void Stop()
        {
            //Done with coroutine handling here
            audioSource.Stop();
            currentAudioAsset = null;
            nextAudioAsset = null;

            if (null != currentFadeRoutine)
            {
                StopCoroutine(currentFadeRoutine);
                currentFadeRoutine = null;
                fadeSource.Stop();
            }

            if (null != volumeFadeRoutine)
            {
                StopCoroutine(volumeFadeRoutine);
                volumeFadeRoutine = null;
            }
        }

        /// <summary>
        /// Cancels any fade already running and silences its outgoing source, so at most one fade
        /// coroutine runs. The target asset must already be in nextAudioAsset; if nothing is
        /// queued, the sequential fade ends silent.
        /// </summary>
        public void FadeAudio(float fadeIn, float fadeOut, float volume, bool crossfade)
        {
            if (null != currentFadeRoutine)
            {
                StopCoroutine(currentFadeRoutine);
                currentFadeRoutine = null;
                fadeSource.Stop();
            }

            if (!crossfade)
            {
                currentFadeRoutine = StartCoroutine(FadeAudioNext(fadeIn, fadeOut, volume));
            }
            else
            {
                currentFadeRoutine = StartCoroutine(CrossFadeAudioNext(fadeIn, fadeOut, volume));
            }
        }

        /// <summary>
        /// Lowers audioSource at 1/fadeOut volume per second, then loads nextAudioAsset and raises
        /// the volume at 1/fadeIn per second until it reaches volume. For example, fadeOut 2
        /// starting from volume 0.5 takes 1 s, and fadeIn 0.5 up to volume 1 takes 0.5 s.
        /// </summary>
        private System.Collections.IEnumerator FadeAudioNext(float fadeIn, float fadeOut, float volume)
        {
            // The lower bound keeps the rate 1/fade finite; a zero time becomes a one-frame jump.
            fadeIn = Mathf.Clamp(fadeIn, 0.0001f, float.MaxValue);
            fadeOut = Mathf.Clamp(fadeOut, 0.0001f, float.MaxValue);

            while (audioSource.volume > 0f)
            {
                audioSource.volume = Mathf.Clamp01(audioSource.volume - (1f / fadeOut * Time.deltaTime));
                yield return null;
            }

            // With nothing queued, the source stays at zero volume on the old clip.
            currentAudioAsset = nextAudioAsset;

            if (null != currentAudioAsset)
            {
                audioSource.clip = currentAudioAsset.audioClip;
                audioSource.loop = currentAudioAsset.loop;
                audioSource.pitch = currentAudioAsset.defaultPitch;

                //Start next clip
                audioSource.Play();

                while (audioSource.volume < volume)
                {
                    audioSource.volume = Mathf.Clamp01(audioSource.volume + (1f / fadeIn * Time.deltaTime));
                    yield return null;
                }

                // The last step can overshoot the target up to the 1.0 clamp, so the volume is
                // snapped to it.
                audioSource.volume = volume;
            }

            currentFadeRoutine = null;
            yield break;
        }

        /// <summary>
        /// Both sides move at once: the new track rises at 1/fadeIn per second while the old one
        /// falls at 1/fadeOut per second.
        /// </summary>
        private System.Collections.IEnumerator CrossFadeAudioNext(float fadeIn, float fadeOut, float volume)
        {
            fadeIn = Mathf.Clamp(fadeIn, 0.0001f, float.MaxValue);
            fadeOut = Mathf.Clamp(fadeOut, 0.0001f, float.MaxValue);

            // After this exchange, audioSource is the incoming side, so the other methods keep
            // addressing the audible track, and fadeSource holds the outgoing clip.
            var tempSource = audioSource;
            audioSource = fadeSource;
            fadeSource = tempSource;

            currentAudioAsset = nextAudioAsset;
            if (null != currentAudioAsset)
            {
                // Starts silent so the loop below raises it from zero.
                audioSource.volume = 0f;
                audioSource.clip = currentAudioAsset.audioClip;
                audioSource.loop = currentAudioAsset.loop;
                audioSource.pitch = currentAudioAsset.defaultPitch;
                audioSource.Play();
            }
            else
            {
                Debug.Log("Stopping audio");
                audioSource.Stop();
            }

            // Stops as soon as either side finishes. With fadeIn 1 and fadeOut 3, the new track
            // reaches volume 1 after 1 s while the old one is still near 0.67, and both are then
            // snapped to their end values.
            while (volume > audioSource.volume && 0f < fadeSource.volume)
            {
                fadeSource.volume = Mathf.Clamp01(fadeSource.volume - (1f / fadeOut * Time.deltaTime));
                audioSource.volume = Mathf.Clamp01(audioSource.volume + (1f / fadeIn * Time.deltaTime));
                yield return null;
            }

            audioSource.volume = volume;
            fadeSource.volume = 0f;
            fadeSource.Stop();
            yield break;
        }

        /// <summary>
        /// Sets the volume to channelVolume times the current asset's defaultVolume (or times 1 with
        /// no asset). It does nothing before Init.
        /// </summary>
        public void SetVolume(float channelVolume)
        {
            if (null != audioSource)
            {
                var audioVolume = null != currentAudioAsset ? currentAudioAsset.defaultVolume : 1f;
                audioSource.volume = audioVolume * channelVolume;
            }
        }

        /// <summary>
        /// Starts from the present volume, so a call made during a fade continues from wherever the
        /// volume is.
        /// </summary>
        public void FadeVolumeOut(float time)
        {
            FadeChannelVolume(audioSource.volume, 0f, time);
        }

        /// <summary>
        /// Always starts from silence, jumping to zero first if the channel is audible.
        /// </summary>
        public void FadeVolumeIn(float time)
        {
            var audioVolume = null != currentAudioAsset ? currentAudioAsset.defaultVolume : 1f;
            FadeChannelVolume(0f, audioVolume, time);
        }

        private void FadeChannelVolume(float from, float to, float time)
        {
            if (null != volumeFadeRoutine)
            {
                StopCoroutine(volumeFadeRoutine);
                volumeFadeRoutine = null;
            }

            volumeFadeRoutine = StartCoroutine(_fadeChannelVolume(from, to, time));
        }

        /// <summary>
        /// t only advances after the yield, so the first frame sets exactly from; the closing
        /// assignment guarantees the exact to value.
        /// </summary>
        private System.Collections.IEnumerator _fadeChannelVolume(float from, float to, float time)
        {
            var t = 0f;
            while (t <= time)
            {
                audioSource.volume = Mathf.Lerp(from, to, t / time);
                yield return null;
                t += Time.deltaTime;
            }

            audioSource.volume = to;
            volumeFadeRoutine = null;
            yield break;
        }
    }
}
