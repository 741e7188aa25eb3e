// Part of a plain stand-in for the Unity engine (assembly UnityEngine): sound. Nothing is heard;
// AudioSource keeps what was played so tests can read it.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { name = ""; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        /// <summary>True from Play on.</summary>
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in state: the last clip started by Play or PlayOneShot, and how many were started.</summary>
        public AudioClip lastPlayed { get; private set; }
        public int playCount { get; private set; }

        public void Play() { isPlaying = true; lastPlayed = clip; playCount++; }
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; playCount++; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
