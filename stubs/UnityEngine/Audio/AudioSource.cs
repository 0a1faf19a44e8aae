// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener: a source plays its clip for the clip's length
// (scaled by 1/pitch, in real time) unless it loops or is stopped; nothing is heard.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Placeholder clips last one second; the host or tests may set another length.
        public float length { get; internal set; } = 1f;
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour, IFrameTick
    {
        [System.NonSerialized]
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float time { get; set; }

        public bool isPlaying
        {
            get { return playing; }
        }

        // Playing again starts over; a time set while stopped is where play starts.
        public void Play()
        {
            if (playing)
            {
                time = 0f;
            }
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
            time = 0f;
        }

        // Called by the core when the source becomes enabled on an active object, and when it is disabled.
        void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void OnDisable()
        {
            Stop();
        }

        void IFrameTick.Tick()
        {
            if (!playing)
            {
                return;
            }
            time += Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (time >= clip.length)
            {
                if (loop && clip.length > 0f)
                {
                    time %= clip.length;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
