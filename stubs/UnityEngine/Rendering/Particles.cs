// Stand-in for UnityEngine.ParticleSystem with its main and emission modules (structs that write
// through to their system, as in Unity), ParticleSystemRenderer, ParticleCollisionEvent and
// ParticlePhysicsExtensions. Nothing is simulated: the system keeps what the code sets, and its
// particles meet nothing, so there are no collision events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        MinMaxGradient startColor = new MinMaxGradient(Color.white);
        bool emissionEnabled = true;
        Burst[] bursts = new Burst[0];

        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Emit is empty here, so no particles are added. Unity spawns count particles at once.
        /// </summary>
        public void Emit(int count) { }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        internal int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events)
        {
            events.Clear();
            return 0;
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
            public void SetBursts(Burst[] bursts) { system.bursts = (Burst[])bursts.Clone(); }
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;

            public MinMaxGradient(Color color) { colorMin = colorMax = color; }
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
        }

        public struct Burst
        {
            public float time, repeatInterval;
            public int count, cycleCount;

            public Burst(float time, int count, int cycleCount, float repeatInterval)
            {
                this.time = time; this.count = count; this.cycleCount = cycleCount; this.repeatInterval = repeatInterval;
            }
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; internal set; }
    }

    public static class ParticlePhysicsExtensions
    {
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents) =>
            ps.GetCollisionEvents(go, collisionEvents);
    }
}
