// Stand-in for UnityEngine.ParticleSystem (the members the game calls): it emits nothing and counts as alive for a while after it is played.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // Unity's default duration plus particle lifetime.
        const float AliveTime = 10f;

        float startTime = float.NegativeInfinity;

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.startTime = Time.time;
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (Time.time - system.startTime < AliveTime)
                {
                    return true;
                }
            }
            return false;
        }

        // Restarts the system as if t seconds had already passed, or without restart moves it on by t.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.startTime = (restart ? Time.time : system.startTime) - t;
            }
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }
    }
}
