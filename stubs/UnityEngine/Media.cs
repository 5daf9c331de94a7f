// Stand-in for Unity's animation, audio and particle components (Animator, AudioSource, ParticleSystem): they record what is asked.
namespace UnityEngine
{
    public sealed class Animator : Behaviour, UnityEngine.StandIn.IBlankOnLookup
    {
        public float speed = 1f;

        public void Play(string stateName) { }
    }

    public sealed class AudioSource : Behaviour, UnityEngine.StandIn.IBlankOnLookup
    {
        public bool isPlaying { get; private set; }
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class ParticleSystem : Component, UnityEngine.StandIn.IBlankOnLookup
    {
        public uint randomSeed { get; set; }

        // No particles are ever simulated, so none are alive.
        public bool IsAlive(bool withChildren) { return false; }
    }
}
