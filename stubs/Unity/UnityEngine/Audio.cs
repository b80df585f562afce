// Stand-in for the Unity engine: AudioClip and AudioSource (they keep their settings and simulated play time; no sound).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        double endsAt = double.NegativeInfinity;

        [field: SerializeField] public AudioClip clip { get; set; }

        [field: SerializeField] public bool loop { get; set; }

        [field: SerializeField] public bool mute { get; set; }

        [field: SerializeField] public bool playOnAwake { get; set; } = true;

        [field: SerializeField] public float volume { get; set; } = 1;

        public bool isPlaying { get { return clip != null && (loop ? endsAt > double.NegativeInfinity : Time.now < endsAt); } }

        public void Play() { PlayDelayed(0); }

        /// <summary>
        /// Plays nothing and only notes when the clip would end, where Unity outputs the sound.
        /// </summary>
        public void PlayDelayed(float delay) { endsAt = clip == null ? double.NegativeInfinity : Time.now + delay + clip.length; }

        public void Stop() { endsAt = double.NegativeInfinity; }
    }
}
