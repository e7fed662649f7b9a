// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener, and UnityEngine.Audio.AudioMixer:
// they keep what the code sets; no sound is played. A source plays from Play until Stop, or until a
// clip that does not loop has run its length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>The clip's length in seconds; a run sets it on the clips it makes.</summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float playStart;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        public bool isPlaying => playing && clip != null && (loop || pitch == 0f || (Time.unscaledTime - playStart) * Mathf.Abs(pitch) < clip.length);

        public void Play()
        {
            playing = clip != null;
            playStart = Time.unscaledTime;
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
