// Stand-in for Unity's animation (UnityEngine): Animator, Animation and ParticleSystem keep the state
// they are given and animate nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal string lastTrigger;
        internal bool playbackStopped;
        internal readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }

        public void SetTrigger(string name) { lastTrigger = name; }

        public void StopPlayback() { playbackStopped = true; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    // Play and Stop reach the child systems too, as Unity's do by default.
    public class ParticleSystem : Component
    {
        [SerializeField] bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { Set(true); }

        public void Stop() { Set(false); }

        void Set(bool value)
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
                system.playing = value;
        }
    }
}
