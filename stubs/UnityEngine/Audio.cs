// Stand-in for Unity's UnityEngine (the engine is not rebuilt): AudioClip and AudioSource (no sound is played; the source keeps its state).
namespace UnityEngine
{
    // loaded by Resources.Load<AudioClip> from a placeholder JSON file ({} is enough)
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
        }

        public void Stop()
        {
        }

        // a one-shot overlaps what the source plays; there is no audio output here
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
