// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt: only what Startron's Unity scripts use.

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Host-set: how long the clip plays, in seconds.
        public float length { get; set; }
    }

    // Plays nothing: records the last clip and reports playing from PlayOneShot until the clip's length has passed
    // (on Time.time), or until Stop.
    public class AudioSource : Behaviour
    {
        private float playingUntil = float.MinValue;

        public float volume { get; set; } = 1f;

        public bool isPlaying => Time.time < playingUntil;

        // Host: the last clip given to PlayOneShot.
        public AudioClip lastClip { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            lastClip = clip;
            // A null clip throws here; Unity only logs an error.
            playingUntil = Time.time + clip.length;
        }

        public void Stop()
        {
            playingUntil = float.MinValue;
        }
    }
}
