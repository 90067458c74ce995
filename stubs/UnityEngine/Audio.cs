// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt: only what Startron's Unity scripts use.

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    // Plays nothing: records the last clip and reports playing until Stop.
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        // Host: the last clip given to PlayOneShot.
        public AudioClip lastClip { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            lastClip = clip;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
