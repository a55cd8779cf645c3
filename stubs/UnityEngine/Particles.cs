// Stand-in for UnityEngine.ParticleSystem (headless engine stand-in: nothing is drawn, so playing and stopping show nothing).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool playOnAwake { get; set; } = true;

        public void Play() { }
        public void Stop() { }
    }
}
