// Part of the stand-in for the Unity engine: audio, which is inert here (clips are blank and nothing is heard; an
// AudioSource keeps what is set on it and counts as playing until its clip's length has passed, or until stopped
// when it loops).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        float m_startedAt = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => clip != null && (loop ? m_startedAt > float.NegativeInfinity : Time.time - m_startedAt < clip.length);
        public void Play() => m_startedAt = Time.time;
        public void Stop() => m_startedAt = float.NegativeInfinity;
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
