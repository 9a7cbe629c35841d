// Stand-in for Unity's sound (UnityEngine): an AudioSource plays its clip for the clip's length in
// game time, or until stopped when it loops; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        int samples, frequency;

        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        bool playing;
        float started;

        // Silent while the source is disabled or its object inactive.
        public bool isPlaying
        {
            get
            {
                return playing && clip != null && isActiveAndEnabled
                    && (loop || Time.time - started < clip.length);
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = true;
            started = Time.time;
        }

        public void Stop() { playing = false; }
    }
}
